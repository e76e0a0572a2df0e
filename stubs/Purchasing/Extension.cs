// Stand-in for Unity IAP (Unity Purchasing): the store extensions' provider handed to OnInitialized
// (UnityEngine.Purchasing.Extension). It has the Apple extensions only, which do nothing here.
namespace UnityEngine.Purchasing.Extension
{
    public interface IExtensionProvider
    {
        T GetExtension<T>();
    }
}
