using System;
using System.Runtime.InteropServices;
using JALBELIX.JALBELIX_Defines.JALBELIX_ErrorCodesDefines;

namespace JALBELIX
{
    namespace JALBELIX_LibraryFunctions
    {
        /// <summary>
        /// Wraps the native 1000 to 500 DPI downscale of 8-bit-per-pixel frames, copying the data
        /// between managed arrays and unmanaged buffers.
        /// </summary>
        public class JALBELIX_ImageProcessingUtilities
        {
            /// <summary>
            /// This function converts the 1000DPI input frame in a 500DPI image
            /// </summary>
            /// <param name="Input1000DPIFrame">Input frame</param>
            /// <param name="Output500DPIFrame">Output frame with the same bit depth than input frame but half X and Y</param>
            /// <param name="InputSizeX">Width of the input image</param>
            /// <param name="InputSizeY">Height of the input image</param>
            /// <returns>@see JALBELIX_ERRORCODE_SUCCESS @see JALBELIX_ERRORCODE_GENERIC_ERROR @see JALBELIX_ERRORCODE_MEMORY_ERROR @see JALBELIX_ERRORCODE_EXCEPTION</returns>
            /// <exception cref="System.Exception">JALBELIX_ConvertImageFrom1000to500DPI: Details on the error</exception>
            public static int JALBELIX_ConvertImageFrom1000to500DPI(byte[] Input1000DPIFrame, out byte[] Output500DPIFrame, UInt32 InputSizeX, UInt32 InputSizeY)
            {
                try
                {
                    // The product is computed in UInt32 and wraps silently for very large sizes.
                    // This check only guards the number of bytes copied below, not the array's
                    // shape. A null input throws here and is reported through the catch block.
                    if (Input1000DPIFrame.Length < (InputSizeX * InputSizeY))
                    {
                        JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "Length specified for input frame is more than <Input1000DPIFrame> parameter length";
                        Output500DPIFrame = null;
                        return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }

                    UInt32 CopiedSizeX = InputSizeX;
                    UInt32 CopiedSizeY = InputSizeY;

                    // Should be even
                    if ((InputSizeX & 1) != 0)
                    {
                        // Odd dimensions are rounded up so that 2x2 blocks cover the image. For
                        // example, 801x600 becomes 802x600.
                        InputSizeX++;
                    }

                    // Should be even
                    if ((InputSizeY & 1) != 0)
                    {
                        InputSizeY++;
                    }

                    // The cast to int overflows for sizes above int.MaxValue, and AllocHGlobal
                    // then throws rather than returning Zero.
                    IntPtr Scanned = Marshal.AllocHGlobal((int)(InputSizeX * InputSizeY));
                    if (Scanned == IntPtr.Zero)
                    {
                        JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "Cannot alloc memory";
                        Output500DPIFrame = null;
                        return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }

                    // The rows are copied at the padded width, and the padding repeats the last
                    // column and the last row, so the native call reads only copied pixels.
                    for (UInt32 Row = 0; Row < InputSizeY; Row++)
                    {
                        int From = (int)(Math.Min(Row, CopiedSizeY - 1) * CopiedSizeX);
                        IntPtr To = IntPtr.Add(Scanned, (int)(Row * InputSizeX));
                        Marshal.Copy(Input1000DPIFrame, From, To, (int)CopiedSizeX);
                        if (InputSizeX != CopiedSizeX)
                        {
                            Marshal.WriteByte(To, (int)CopiedSizeX, Input1000DPIFrame[From + CopiedSizeX - 1]);
                        }
                    }

                    // The output buffer is sized for the padded full-resolution frame, larger than
                    // the 1/4-size result, which leaves room for whatever the native side writes.
                    IntPtr OutFrame = Marshal.AllocHGlobal((int)(InputSizeX * InputSizeY));
                    if (OutFrame == IntPtr.Zero)
                    {
                        JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "Cannot alloc memory";
                        Output500DPIFrame = null;
                        Marshal.FreeHGlobal(Scanned);
                        return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }
                    int RetVal = JALBELIX_DLL_WRAPPER.LORVAZA_ConvertImageFrom1000to500DPI(Scanned, OutFrame, InputSizeX, InputSizeY);

                    if (RetVal == 0)
                    {
                        // The output is a quarter of the padded size. For example, 802x600 gives
                        // 401x300, which is 120300 bytes.
                        Output500DPIFrame = new byte[(InputSizeY * InputSizeX) / 4];
                        Marshal.Copy(OutFrame, Output500DPIFrame, 0, Output500DPIFrame.Length);
                    }
                    else
                    {
                        Output500DPIFrame = null;
                    }

                    // Both buffers are freed on success and on native failure. If an exception
                    // occurs after allocation, the catch block does not free them.
                    Marshal.FreeHGlobal(Scanned);
                    Marshal.FreeHGlobal(OutFrame);
                    return RetVal;
                }
                catch(Exception exc)
                {
                    JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ConvertImageFrom1000to500DPI: " + exc.Message;
                    Output500DPIFrame = null;
                    return JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }

            }
        }
    }
}
