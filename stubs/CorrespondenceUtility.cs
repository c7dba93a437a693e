// Stand-in for the correspondence engine of the larger product, which renders printed output
// (bills, notices) and is not part of this program. It renders nothing: every request for an image
// answers that the engine is not available.
using Welririx.Core;

namespace Welririx.Billing
{
    public static class CorrespondenceUtility
    {
        public static Result ViewCorrespondenceImage(object processSetup, int documentKey, int correspondenceKey, ref System.IO.MemoryStream output, ref string contentType)
        {
            return new Result(null, 0, ResultSeverity.Error, LocalStrings.Load("AppletNotAvailable", "correspondence"));
        }
    }
}
