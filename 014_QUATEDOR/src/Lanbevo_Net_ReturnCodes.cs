/*
 * Status codes the wrapper returns. When ERROR_EXCEPTION is returned, ExceptionText holds the
 * message.
 */
namespace QUATEDOR
{
    public class Lanbevo_Net_ReturnCodes
    {
        public const int NO_ERROR = 0;
        public const int ERROR_PARAMETER = 1;
        public const int ERROR_EXCEPTION = 2;
    }
       
}
