/*
 * Runs a console capture session on the first attached scanner. It lists devices, selects one, and
 * reads the scanner's maximum image size and supported object types. It then allocates the shared
 * image buffers, captures each supported object in a fixed order and saves each good result as a
 * BMP. CaptureObject starts an acquisition with CaptureUtils.AcquisitionCallback, spins until the
 * callback sets CaptureGlobals.AcquisitionEnded, and returns the error code the callback stored.
 * Every capture writes the same FullResolutionImage and size fields, so each image is saved before
 * the next capture begins.
 */
using System;
using System.Windows.Forms;

using JALBELIX;
using JALBELIX.JALBELIX_Defines;
using JALBELIX_Defines = JALBELIX.JALBELIX_Defines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;

namespace LORVAZA_GettingStarted_CS_Example
{
    class Program
    {
        /// <summary>
        /// Captures an object and waits for the end of the acquisition
        /// </summary>
        /// <param name="ObjectName">The object to be captured</param>
        static int CaptureObject(UInt32 ObjectName)
        {
            Int32 ErrorCode;
            uint DeviceCharacteristics;

            // The object code is mapped to its type bit. That bit is used both for the support
            // check and to tell roll captures from the other kinds in the wait loop.
            uint ObjectType = JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines.
                                JALBELIX_ScanObjectsUtilities.JALBELIX_GetTypeFromObject(ObjectName);

            ErrorCode = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceCharacteristicsRoutines.
                            JALBELIX_GetScannableTypes(out DeviceCharacteristics);

            // An object is accepted only when its type bit also appears in the device's
            // scannable-type mask; a zero AND means that no bit is shared.
            if ((ObjectType & DeviceCharacteristics) == 0)
            {
                Console.WriteLine("Object not supported");
                // 4 is this method's own result for an unsupported object. Main treats any nonzero
                // result as a failure and skips the save.
                return 4;
            }
            else
            {
                // The reset must come before the start call. A stale true AcquisitionEnded from
                // the previous object would end the wait loop at once, and a stale LastErrorCode
                // would be returned.
                CaptureUtils.ResetCaptureGlobals();

                Console.WriteLine("Starting Acquisition for object");

                // The delegate is created inline; JALBELIX_StartAcquisition keeps it in a static
                // field, so it stays reachable during the wait loop.
                ErrorCode = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ScanningRoutines.JALBELIX_StartAcquisition(ObjectName, JALBELIX_AcquisitionOptions.JALBELIX_AO_AUTOCAPTURE,
                                                            new JALBELIX_AcquisitionEventsManagerCallback(CaptureUtils.AcquisitionCallback),
                                                            IntPtr.Zero,
                                                            0,
                                                            0,
                                                            0
                                                    );
                
                if (ErrorCode != 0)
                {
                    Console.WriteLine($"JALBELIX_StartAcquisition returned: {ErrorCode}");
                    // A failed start returns the library's code directly; the wait loop is never
                    // entered, so the globals stay as they were just reset.
                    return ErrorCode;
                }

                Int32 Frame = 0;
                Console.WriteLine("Acquisition Started");

                // The loop exits only when the callback sets AcquisitionEnded, either on the end
                // event or on a frame error. Application.DoEvents processes pending Windows
                // messages on each pass.
                while (CaptureGlobals.AcquisitionEnded == false)
                {
                    Application.DoEvents();
                    // Frame mirrors the callback's counter. With the test below, a non-roll
                    // capture is asked to stop once the count reaches 51, while a roll capture
                    // runs until the scanner ends it.
                    if (Frame != CaptureGlobals.FrameNumber)
                    {
                        Frame = CaptureGlobals.FrameNumber;
                    }
                    // Stop automatically the acquisition of non-rolled objects after 50 frames
                    if (Frame > 50 && (ObjectType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER) == 0)
                    {
                        JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition();
                    }
                }
                Console.WriteLine("Acquisition Ended for object. Result:");

                // LastErrorCode is nonzero only if the callback received a frame error. It becomes
                // the return value in both branches.
                if (CaptureGlobals.LastErrorCode != 0)
                {
                    Console.WriteLine("Error: " + CaptureGlobals.LastErrorCode);
                    
                }
                else
                {
                    Console.WriteLine("Acquisition ok");
                    
                }

                return CaptureGlobals.LastErrorCode;
            }
        }

        /// <summary>
        /// Main function of the project that demostrates how to use the JALBELIX API
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                Int32 FinalResult;
                
                //Get the current attached devices list
                JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines.JALBELIX_DeviceInfoStruct[] DevList = 
                    new JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines.JALBELIX_DeviceInfoStruct[JALBELIX_DeviceInfoConstants.JALBELIX_MAX_PLUGGED_DEVICE_NUM];
                
                if (DevList == null)
                {
                    Console.WriteLine("Cannot allocate memory: press any key to close the application");
                    Console.Read();
                    return;
                }

                // Each slot of the list is filled with an instance before the library call writes
                // device information into the array.
                for (Int32 i = 0; i < JALBELIX_DeviceInfoConstants.JALBELIX_MAX_PLUGGED_DEVICE_NUM; i++)
                {
                    // The entries are created here so that the library call has an object in each
                    // slot to write into.
                    DevList[i] = new JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines.JALBELIX_DeviceInfoStruct();
                    if (DevList[i] == null)
                    {
                        Console.WriteLine("Cannot allocate memory: press any key to close the application");
                        Console.Read();
                        return;
                    }
                }

                Int32 NumberOfAttachedDevices;
                UInt32 MainDeviceID = 0;

                // Fills DevList and reports how many devices are attached; only DevList[0] is used
                // afterwards.
                FinalResult = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceSettingRoutines.JALBELIX_GetAttachedDeviceList(DevList, out NumberOfAttachedDevices, out MainDeviceID);
                if (FinalResult != 0)
                {
                    Console.WriteLine("Error in JALBELIX_GetAttachedDeviceList: " + FinalResult);
                    Console.WriteLine("Press any key to close the application");
                    Console.Read();
                    return;
                }

                // Having no devices is a normal outcome rather than an error code, so it gets its
                // own check.
                if (NumberOfAttachedDevices == 0)
                {
                    Console.WriteLine("No scanners detected");
                    Console.WriteLine("Press any key to close the application");
                    Console.Read();
                    return;
                }

                /* Select the first scanner */
                FinalResult = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceSettingRoutines.JALBELIX_SetCurrentDevice(DevList[0].DeviceID, DevList[0].DeviceSerialNumber);
                // All later device queries and captures act on the device selected here.
                if (FinalResult != 0)
                {
                    Console.WriteLine("Error in JALBELIX_SetCurrentDevice: " + FinalResult);
                    Console.WriteLine("Press any key to close the application");
                    Console.Read();
                    return;
                }

                /* Get the largest image size of the scanner */
                FinalResult = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetMaxImageSize(out CaptureGlobals.MaxImageSizeX, out CaptureGlobals.MaxImageSizeY);
                if (FinalResult != 0)
                {
                    Console.WriteLine("Error in JALBELIX_GetMaxImageSize: " + FinalResult);
                    Console.WriteLine("Press any key to close the application");
                    Console.Read();
                    return;
                }

                // Both buffers hold one byte per pixel of the largest image; 1600x1500 gives
                // 2,400,000 bytes. The product is uint arithmetic, so in the default unchecked
                // context it wraps if it exceeds the uint range.
                CaptureGlobals.PreviewImage = new byte[CaptureGlobals.MaxImageSizeX * CaptureGlobals.MaxImageSizeY];
                if (CaptureGlobals.PreviewImage == null)
                {
                    Console.WriteLine("Cannot allocate memory: press any key to close the application");
                    Console.Read();
                    return;
                }

                // The callback copies each finished frame into this buffer, so it must exist
                // before the first capture starts.
                CaptureGlobals.FullResolutionImage = new byte[CaptureGlobals.MaxImageSizeX * CaptureGlobals.MaxImageSizeY];
                if (CaptureGlobals.FullResolutionImage == null)
                {
                    Console.WriteLine("Cannot allocate memory: press any key to close the application");
                    Console.Read();
                    return;
                }

                UInt32 ScannerType;
                // ScannerType is the same bit mask that CaptureObject checks. Here it chooses
                // which objects to attempt.
                FinalResult =  JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetScannableTypes(out ScannerType);

                if (FinalResult != 0)
                {
                    Console.WriteLine("Error in JALBELIX_GetScannableTypes: " + FinalResult);
                    Console.WriteLine("Press any key to close the application");
                    
                    return;
                }

                /* If the external equipment is supported (beeper, led) activate or using it */
                FinalResult = JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_DeviceCharacteristicsRoutines.JALBELIX_GetOptionalExternalEquipment(out CaptureGlobals.ExternalEquipment);

                // The equipment mask is stored in CaptureGlobals because, on preview end and on
                // acquisition end, the callback reads it to choose between the scanner sound and
                // DSBeep.
                if (FinalResult != 0)
                {
                    Console.WriteLine("Error in JALBELIX_GetOptionalExternalEquipment: " + FinalResult);
                    Console.WriteLine("Press any key to close the application");
                    
                    return;
                }
                // DSInit only returns true here, and its result is not checked.
                CaptureGlobals.DSInit(CaptureGlobals.COINIT_APARTMENTTHREADED, false);

                /* Capture every object supported by the scanner */

                if ((ScannerType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_LOWER_HALF_PALM) != 0)
                {
                    Console.WriteLine();
                    Console.WriteLine("-----------------------------------------");
                    Console.WriteLine("      ACQUIRING PALM");
                    Console.WriteLine("-----------------------------------------");

                    // Each object is paired with the scannable-type bit tested just above it.
                    FinalResult = CaptureObject(JALBELIX_ScannableObjects.JALBELIX_SO_LOWER_HALF_PALM_LEFT);
                    
                    // Saved straight away because the next CaptureObject call overwrites
                    // FullResolutionImage and the size fields. A nonzero result skips the file,
                    // but the following objects are still attempted.
                    if (FinalResult == 0)
                    {
                        CaptureUtils.SaveInBmp("PALM_IMAGE.bmp", CaptureGlobals.FullResolutionImage, CaptureGlobals.FullResolutionSizeX, CaptureGlobals.FullResolutionSizeY);
                    }
                }

                // Each object type follows the same pattern: test the type bit, capture one fixed
                // object of that type, and save it on success.
                if ((ScannerType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SLAP_4) != 0)
                {
                    Console.WriteLine();
                    Console.WriteLine("-----------------------------------------");
                    Console.WriteLine("       ACQUIRING SLAP-4");
                    Console.WriteLine("-----------------------------------------");

                    FinalResult = CaptureObject(JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_4_LEFT);

                    if (FinalResult == 0)
                    {
                        CaptureUtils.SaveInBmp("SLAP_4_IMAGE.bmp", CaptureGlobals.FullResolutionImage, CaptureGlobals.FullResolutionSizeX, CaptureGlobals.FullResolutionSizeY);
                    }
                }

                if ((ScannerType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_THUMBS_2) != 0)
                {
                    Console.WriteLine();
                    Console.WriteLine("-----------------------------------------");
                    Console.WriteLine("       ACQUIRING THHUMBS-2");
                    Console.WriteLine("-----------------------------------------");

                    FinalResult = CaptureObject(JALBELIX_ScannableObjects.JALBELIX_SO_SLAP_2_THUMBS);

                    if (FinalResult == 0)
                    {
                        CaptureUtils.SaveInBmp("THUMBS_2_IMAGE.bmp", CaptureGlobals.FullResolutionImage, CaptureGlobals.FullResolutionSizeX, CaptureGlobals.FullResolutionSizeY);
                    }
                }

                if ((ScannerType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_FLAT_SINGLE_FINGER) != 0)
                {
                    Console.WriteLine();
                    Console.WriteLine("-----------------------------------------");
                    Console.WriteLine("       ACQUIRING SINGLE FLAT FINGER");
                    Console.WriteLine("-----------------------------------------");

                    FinalResult = CaptureObject(JALBELIX_ScannableObjects.JALBELIX_SO_FLAT_LEFT_INDEX);

                    if (FinalResult == 0)
                    {
                        CaptureUtils.SaveInBmp("FLAT_SINGLE_IMAGE.bmp", CaptureGlobals.FullResolutionImage, CaptureGlobals.FullResolutionSizeX, CaptureGlobals.FullResolutionSizeY);
                    }
                }

                // Roll is the only type exempt from the 50-frame stop in CaptureObject, so this
                // capture lasts until the scanner reports its end.
                if ((ScannerType & JALBELIX_ScannableBiometricTypes.JALBELIX_SBT_ROLL_SINGLE_FINGER) != 0)
                {
                    Console.WriteLine();
                    Console.WriteLine("-----------------------------------------");
                    Console.WriteLine("       ACQUIRING ROLL FINGER");
                    Console.WriteLine("-----------------------------------------");

                    FinalResult = CaptureObject(JALBELIX_ScannableObjects.JALBELIX_SO_ROLL_LEFT_INDEX);

                    if (FinalResult == 0)
                    {
                        CaptureUtils.SaveInBmp("ROLL_SINGLE_IMAGE.bmp", CaptureGlobals.FullResolutionImage, CaptureGlobals.FullResolutionSizeX, CaptureGlobals.FullResolutionSizeY);
                    }
                }
            
            }

            catch (Exception e)
            {
                // Exceptions thrown during setup or by the capture calls end the session here;
                // exceptions inside the callback are handled by the callback itself.
                Console.WriteLine("Exception in main: " + e.Message);
            }

            // Keeps the console open until input arrives, after either a completed run or a caught
            // exception.
            Console.Read();

        }
    }
}
