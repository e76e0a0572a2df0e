// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security). Checking a receipt needs
// the stores' keys (the project's generated GooglePlayTangle/AppleTangle), which can't be had here, so
// CrossPlatformValidator.Validate refuses every receipt: it always throws IAPSecurityException.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            Console.WriteLine("[Unity IAP] receipt refused: no store key to check it with");
            throw new IAPSecurityException("Unity IAP stand-in: receipts can't be checked here (no store key)");
        }
    }
}
