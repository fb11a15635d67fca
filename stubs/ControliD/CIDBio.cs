// Stand-in for ControliD.CIDBio (iDBio SDK, not served), the biometric reader: a device, not rebuilt.
// No reader is attached here, so every call answers RetDeviceNotFound with empty out values.
namespace ControliD
{
    public class CIDBio
    {
        public static RetCode Init() => RetCode.RetDeviceNotFound;

        public static RetCode Terminate() => RetCode.RetDeviceNotFound;

        public static string GetErrorMessage(RetCode code) => code.ToString();

        public RetCode SaveTemplate(long id, string template) => RetCode.RetDeviceNotFound;

        public RetCode CaptureAndEnroll(long id) => RetCode.RetDeviceNotFound;

        public RetCode GetTemplate(long id, out string template)
        {
            template = string.Empty;
            return RetCode.RetDeviceNotFound;
        }

        public RetCode CaptureImage(out byte[] imageBuf, out uint width, out uint height)
        {
            imageBuf = new byte[0];
            width = height = 0;
            return RetCode.RetDeviceNotFound;
        }

        public RetCode CaptureAndIdentify(out long id, out int score, out int quality)
        {
            id = score = quality = 0;
            return RetCode.RetDeviceNotFound;
        }

        public RetCode DeleteAllTemplates() => RetCode.RetDeviceNotFound;

        public RetCode DeleteTemplate(long id) => RetCode.RetDeviceNotFound;

        public RetCode GetTemplateIDs(out long[] ids)
        {
            ids = new long[0];
            return RetCode.RetDeviceNotFound;
        }
    }
}
