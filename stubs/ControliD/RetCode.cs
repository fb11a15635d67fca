// Stand-in for ControliD.RetCode (iDBio SDK, not served): the result codes of the reader's calls;
// failures below RetSuccess, successes and statuses from it up.
namespace ControliD
{
    public enum RetCode
    {
        RetNotIdentified = -18,
        RetDeviceVersionLower,
        RetFunctionNotAvailable,
        RetInvalidErrorCode,
        RetInexistentID,
        RetFull,
        RetInvalidFirmwareFile,
        RetTemplateDoNotMatch,
        RetMergeFailure,
        RetAlreadyEnrolled,
        RetHostCommunicationError,
        RetContactFailure,
        RetTimeOut,
        RetCaptureFailure,
        RetInvalidParameter,
        RetNullParameter,
        RetDeviceNotFound,
        RetGeneralError,
        RetSuccess = 1,
        RetAlreadyInit,
        RetNoTemplateEnrolled,
        RetSaved
    }
}
