/*
 * Wraps native scanner-library calls for user data, calibration images, version information, the
 * USB error code and scanner statistics. Managed arguments become the pointers, ints and out
 * values that the JALBELIX_DLL_WRAPPER entry points take. Buffer routines copy managed arrays into
 * a block from Marshal.AllocHGlobal, call the native entry point, copy any result back and free
 * the block. The calibration-image getters first ask JALBELIX_DeviceCharacteristicsRoutines for
 * the width and height, because the buffer must be sized before the native side fills it. Every
 * routine except the assembly-version one catches exceptions and sets its outputs to zero or null.
 */
using System;
using System.Runtime.InteropServices;
using JALBELIX.JALBELIX_Defines;
using System.Reflection;

namespace JALBELIX.JALBELIX_LibraryFunctions
{
	/// <summary>
	/// Every routine returns the native library's code unchanged, or a wrapper code when the
	/// wrapper itself fails. On a wrapper failure it also writes a message to the shared
	/// JALBELIX_ERROR_CODE_EXCEPTION_STRING, which the next failure overwrites. Native error codes
	/// alone leave that string untouched.
	/// </summary>
	public class JALBELIX_AuxiliaryRoutines
	{
        /// <summary>
        /// The out value comes straight from the native call. On an exception the size is reported
        /// as 0 together with the exception code, so a 0 size alone does not tell a real empty area
        /// apart from a failure.
        /// </summary>
        public static int JALBELIX_GetUserDataSize(out int UserDataSize)
        {
            try
            {
                return JALBELIX_DLL_WRAPPER.LORVAZA_GetUserDataSize(out UserDataSize);
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetUserDataSize: " + e.Message;
                UserDataSize = 0;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Reads Size bytes starting at Address into Data. Data must be non-null and at least Size
        /// bytes long. Otherwise the routine returns JALBELIX_ERROR_CODE_PARAMETER and leaves the
        /// error string untouched: for example, Size 16 with a 10-byte array is rejected before any
        /// allocation.
        /// </summary>
        public static int JALBELIX_ReadUserData(uint Address, uint Size, byte[] Data)
        {
            try
            {
                IntPtr ptrData = new IntPtr();
                if(Data != null && Data.Length >= Size)
                {
                    // The unmanaged block is Data.Length bytes, which can be more than Size. Only
                    // the first Size bytes are copied back, so with a 64-byte array and Size 16,
                    // bytes 16 to 63 of Data keep their earlier contents.
                    ptrData = Marshal.AllocHGlobal(Data.Length);
                    if(ptrData == IntPtr.Zero)
                    {
                        JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_ReadUserData: cannot alloc memory";
                        return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }
                    int Res = JALBELIX_DLL_WRAPPER.LORVAZA_ReadUserData(Address, Size, ptrData);
                    // The copy back runs whatever Res holds, so callers should check the returned
                    // code before relying on Data.
                    Marshal.Copy(ptrData, Data, 0, (int)Size);
                    Marshal.FreeHGlobal(ptrData);
                    return Res;
                }
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_PARAMETER;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "LORVAZA_ReadUserData: " + e.Message;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Writes the first Size bytes of Data to Address, with the same null and length rule as
        /// the read routine. The unmanaged block here is exactly Size bytes, so any bytes of Data
        /// past Size are never sent.
        /// </summary>
        public static int JALBELIX_WriteUserData(uint Address, uint Size, byte[] Data)
        {
        	try
        	{
                if (Data == null || Data.Length < Size)
                {
                     return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_PARAMETER;
                }
                IntPtr ptrData = Marshal.AllocHGlobal((int)Size);
                if (ptrData == IntPtr.Zero)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_WriteUserData: cannot alloc memory";
                    return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                // The data has to be in the unmanaged block before the native call, because the
                // native side reads from that block and not from the managed array.
                Marshal.Copy(Data, 0, ptrData, (int)Size);
                int Res = JALBELIX_DLL_WRAPPER.LORVAZA_WriteUserData(Address, Size, ptrData);
                Marshal.FreeHGlobal(ptrData);
                return Res;
        	}
            catch (System.Exception e)
        	{
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_WriteUserData: " + e.Message;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
        	}
        }

        /// <summary>
        /// Sends a calibration image for the area chosen by a flag, which is converted to the int
        /// the native call takes. The whole array is copied as given, and its length is not
        /// compared with the device's calibration image size here.
        /// </summary>
        public static int JALBELIX_SetCalibrationImage(bool FlatScanArea, byte[] CalibrationImage)
        {
            try
            {
                // A default IntPtr equals IntPtr.Zero. If the image is null or empty the pointer
                // stays zero, the native call receives a zero pointer, and the free step after the
                // call is skipped.
                IntPtr ptrCalibrationImage = new IntPtr();
                if(CalibrationImage != null && CalibrationImage.Length > 0)
                {
                    ptrCalibrationImage = Marshal.AllocHGlobal(CalibrationImage.Length);
                    if(ptrCalibrationImage == IntPtr.Zero)
                    {
                        JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetCalibrationImage: cannot alloc memory";
                        return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }
                    Marshal.Copy(CalibrationImage, 0, ptrCalibrationImage, CalibrationImage.Length);
                }
                // true becomes 1 and false becomes 0.
                int flatScanArea = (FlatScanArea) ? 1 : 0;
                int Result = JALBELIX_DLL_WRAPPER.LORVAZA_SetCalibrationImage(flatScanArea, ptrCalibrationImage);
                // The block is freed only if it was allocated in the branch above, which matches
                // the zero-pointer case for a null or empty image.
                if (ptrCalibrationImage != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptrCalibrationImage);
                return Result;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetCalibrationImage: " + e.Message;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// This works like JALBELIX_SetCalibrationImage, but selects the area with a uint ScanArea
        /// instead of a flag. A null or empty image still reaches the native side as IntPtr.Zero.
        /// </summary>
        public static int JALBELIX_SetCalibrationImage2(uint ScanArea, byte[] CalibrationImage)
        {
            try
            {
                IntPtr ptrCalibrationImage = new IntPtr();
                if (CalibrationImage != null && CalibrationImage.Length > 0)
                {
                    ptrCalibrationImage = Marshal.AllocHGlobal(CalibrationImage.Length);
                    if (ptrCalibrationImage == IntPtr.Zero)
                    {
                        JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetCalibrationImage2: cannot alloc memory";
                        return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }
                    Marshal.Copy(CalibrationImage, 0, ptrCalibrationImage, CalibrationImage.Length);
                }
                // ScanArea is forwarded unchanged as a uint. The pointer rules and the freeing
                // match the flag-based routine.
                int Result = JALBELIX_DLL_WRAPPER.LORVAZA_SetCalibrationImage2(ScanArea, ptrCalibrationImage);
                if (ptrCalibrationImage != IntPtr.Zero)
                    Marshal.FreeHGlobal(ptrCalibrationImage);
                return Result;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_SetCalibrationImage2: " + e.Message;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Fetches the calibration image for the flagged area as one byte per pixel, width times
        /// height. The native call fills an unmanaged block, which is then copied into a new
        /// managed array. On a native error the image is null, the diagnostic is 0 and the native
        /// code is returned unchanged.
        /// </summary>
        public static int JALBELIX_GetCalibrationImage(bool FlatScanArea, out byte[] CalibrationImage, out uint CalibrationDiagnostic)
        {
            try
            {
                uint ImageWidth, ImageHeight;
                // The size lookup must come first because the buffer size depends on it. A failed
                // lookup is returned as the exception code. The lookup's own result appears only
                // in the message string.
                int Res = JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetCalibrationImageSize(FlatScanArea, out ImageWidth, out ImageHeight);
                if (Res != JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_NO_ERROR)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage: cannot get image size; JALBELIX_GetImageSize returned " + Res;
                    CalibrationImage = null;
	                CalibrationDiagnostic = 0;
                    return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                // The product is computed in uint and then cast to int. For example, a width of
                // 256 and a height of 360 give a 92160-byte block.
                IntPtr ptrCalibrationImage = Marshal.AllocHGlobal((int)(ImageWidth * ImageHeight));
                if (ptrCalibrationImage == IntPtr.Zero)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage: cannot alloc memory";
                    CalibrationImage = null;
	                CalibrationDiagnostic = 0;
                    return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
				int flatScanArea = (FlatScanArea) ? 1 : 0;
                // The diagnostic comes directly from the native call and is kept only when the
                // call succeeds.
                Res = JALBELIX_DLL_WRAPPER.LORVAZA_GetCalibrationImage(flatScanArea, ptrCalibrationImage, out CalibrationDiagnostic);
                // On a native error the outputs are reset, but the error string is not set. The
                // block is still freed below before the native code is returned.
                if (Res != JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_NO_ERROR)
                {
                    CalibrationImage = null;
	            	CalibrationDiagnostic = 0;
                }
					else
					{
						// The array length equals the unmanaged block size, so the copy below
						// moves the whole native buffer.
						CalibrationImage = new byte[ImageWidth * ImageHeight];
						if (CalibrationImage == null)
						{
                            Marshal.FreeHGlobal(ptrCalibrationImage);
                            JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage: cannot alloc memory";
                            CalibrationImage = null;
							CalibrationDiagnostic = 0;
                            return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
						}
                        Marshal.Copy(ptrCalibrationImage, CalibrationImage, 0, CalibrationImage.Length);
				}
                // This free covers both the success path and the native-error path. The early
                // returns above free the block themselves or have not allocated one.
                Marshal.FreeHGlobal(ptrCalibrationImage);
                return Res;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage: " + e.Message;
                CalibrationImage = null;
				CalibrationDiagnostic = 0;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// This is the ScanArea-indexed twin of JALBELIX_GetCalibrationImage. Its size comes from
        /// JALBELIX_GetCalibrationImageSize2, and the same rules apply to the outputs and return
        /// codes.
        /// </summary>
        public static int JALBELIX_GetCalibrationImage2(uint ScanArea, out byte[] CalibrationImage, out uint CalibrationDiagnostic)
        {
            try
            {
                uint ImageWidth, ImageHeight;
                // The size lookup uses the same ScanArea as the native fetch, so the buffer
                // matches the area requested.
                int Res = JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetCalibrationImageSize2(ScanArea, out ImageWidth, out ImageHeight);
                if (Res != JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_NO_ERROR)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage2: cannot get image size; JALBELIX_GetCalibrationImageSize2 returned " + Res;
                    CalibrationImage = null;
                    CalibrationDiagnostic = 0;
                    return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                IntPtr ptrCalibrationImage = Marshal.AllocHGlobal((int)(ImageWidth * ImageHeight));
                if (ptrCalibrationImage == IntPtr.Zero)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage: cannot alloc memory";
                    CalibrationImage = null;
                    CalibrationDiagnostic = 0;
                    return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
                // ScanArea is passed through unchanged, and the diagnostic is kept only if this
                // call succeeds.
                Res = JALBELIX_DLL_WRAPPER.LORVAZA_GetCalibrationImage2(ScanArea, ptrCalibrationImage, out CalibrationDiagnostic);
                if (Res != JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_NO_ERROR)
                {
                    CalibrationImage = null;
                    CalibrationDiagnostic = 0;
                }
                else
                {
                    CalibrationImage = new byte[ImageWidth * ImageHeight];
                    if (CalibrationImage == null)
                    {
                        Marshal.FreeHGlobal(ptrCalibrationImage);
                        JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage2: cannot alloc memory";
                        CalibrationImage = null;
                        CalibrationDiagnostic = 0;
                        return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                    }
                    Marshal.Copy(ptrCalibrationImage, CalibrationImage, 0, CalibrationImage.Length);
                }
                // The block is freed on both the success path and the native-error path before the
                // native code is returned.
                Marshal.FreeHGlobal(ptrCalibrationImage);
                return Res;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetCalibrationImage2: " + e.Message;
                CalibrationImage = null;
                CalibrationDiagnostic = 0;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
            }
        }

        /// <summary>
        /// Reports the version of the executing assembly, which is this managed wrapper and not the
        /// native library. It uses reflection and has no error path. Each part is cast to byte. In
        /// an unchecked context a value above 255 keeps only its low 8 bits, so 300 becomes 44. An
        /// undefined Build or Revision of -1 becomes 255.
        /// </summary>
        public static void JALBELIX_GetMultiScanAPIVersion(out byte VersionField1, out byte VersionField2, out byte VersionField3, out byte VersionField4)        
        {
            Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            System.Version thisVersion = thisExe.GetName().Version;
            VersionField1 = (byte)thisVersion.Major;
            VersionField2 = (byte)thisVersion.Minor;
            VersionField3 = (byte)thisVersion.Build;
            VersionField4 = (byte)thisVersion.Revision;
        }

        /// <summary>
        /// Gets the native library's four version bytes and its name. The StringBuilder is a
        /// caller-allocated buffer that the native call writes the name into. On success the name
        /// is read from it. On a native error all four bytes are zeroed and the name is null, while
        /// the native code is still returned unchanged.
        /// </summary>
        public static int JALBELIX_GetUnderlyingLibraryDllVersion(out byte VersionField1, out byte VersionField2, out byte VersionField3, out byte VersionField4, out string LowLevelDllName)
        {
        	try
         	{
        		int Res;
        		// This capacity, 200 characters, is the room offered to the native side for the
        		// library name.
        		int maxSize_ = 200;
                System.Text.StringBuilder Target_ = new System.Text.StringBuilder(maxSize_);
                if (Target_ == null)
                {
                    JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetUnderlyingLibraryDllVersion: cannot alloc memory";
                	VersionField1 = 0;
                    VersionField2 = 0;
                    VersionField3 = 0;
                    VersionField4 = 0;
                	LowLevelDllName = null;
                	return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
                }
	            Res = JALBELIX_DLL_WRAPPER.LORVAZA_GetUnderlyingLibraryDllVersion(out VersionField1, out VersionField2, out VersionField3, out VersionField4, Target_);
                // The version bytes set by the native call are kept only on success. The else
                // branch overwrites them with 0.
                if(Res == JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_NO_ERROR)
                {
	                LowLevelDllName = Target_.ToString();
                }
                else
                {
	                VersionField1 = 0;
                    VersionField2 = 0;
                    VersionField3 = 0;
                    VersionField4 = 0;
	                LowLevelDllName = null;
                }
                return Res;
            }
            catch (System.Exception e)
            {
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetUnderlyingLibraryDllVersion: " + e.Message;
                VersionField1 = 0;
                VersionField2 = 0;
                VersionField3 = 0;
                VersionField4 = 0;
                LowLevelDllName = null;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
           }
        }

        /// <summary>
        /// Forwards the native USB error code unchanged. On an exception the code is 0 together
        /// with the exception return value.
        /// </summary>
        public static int JALBELIX_GetUSBErrorCode(out uint USBErrorCode)
        {
        	try
        	{
            	return JALBELIX_DLL_WRAPPER.LORVAZA_GetUSBErrorCode(out USBErrorCode);
            }
            catch (System.Exception e)
        	{
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetUSBErrorCode: " + e.Message;
                USBErrorCode = 0;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
        	}        
        }

        /// <summary>
        /// Counter and ProductionDate pass through from the native call without any conversion, so
        /// their encoding is whatever the native library uses. Both are 0 when an exception is
        /// caught.
        /// </summary>
        public static int JALBELIX_GetScannerStatistics(out uint Counter, out uint ProductionDate)
        {
        	try
        	{
            	return JALBELIX_DLL_WRAPPER.LORVAZA_GetScannerStatistics(out Counter, out ProductionDate);
            }
            catch (System.Exception e)
        	{
                JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION_STRING = "JALBELIX_GetScannerStatistics: " + e.Message;
                Counter = 0;
                ProductionDate = 0;
                return JALBELIX_Defines.JALBELIX_ErrorCodesDefines.JALBELIX_ErrorCodes.JALBELIX_ERROR_CODE_EXCEPTION;
        	}        
        }        
	}
}
