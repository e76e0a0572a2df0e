// Stand-in for Unity IAP (Unity Purchasing): lets the tests reach the billing stand-in's internal switch
// (UnityEngine.Purchasing.UnityPurchasing.Paid); the game's code can't.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Program.Tests")]
