/*
 * Writes captured grayscale frames to BMP files and handles the scanner library's acquisition
 * events by updating the shared static fields in CaptureGlobals. Program.CaptureObject passes
 * AcquisitionCallback to JALBELIX_StartAcquisition. The callback counts frames and reads contrast
 * and size, and on the end event it copies the finished frame and its dimensions into
 * CaptureGlobals. Setting AcquisitionEnded is the signal that ends the caller's wait loop, so
 * ResetCaptureGlobals must run before each acquisition starts. SaveInBmp later reads the stored
 * image.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;

using JALBELIX;
using JALBELIX.JALBELIX_Defines;
using JALBELIX.JALBELIX_Defines.JALBELIX_AcquisitionProcessDefines;
using JALBELIX.JALBELIX_Defines.JALBELIX_DeviceCharacteristicsDefines;

namespace LORVAZA_GettingStarted_CS_Example
{
    public class CaptureUtils
    {
        /// <summary>
        /// This function saves a byte array into a image file with BMP format
        /// </summary>
        /// <param name="FileName">Name of the file</param>
        /// <param name="FrameArray">Input image</param>
        /// <param name="SX">Width of the image</param>
        /// <param name="SY">Height of the image</param>
        public static void SaveInBmp(string FileName, byte[] FrameArray, uint SX, uint SY)
        {
            // Unmanaged buffer of SX*SY bytes, one byte per pixel; a 500x400 frame needs 200,000
            // bytes. The Bitmap below wraps this memory rather than copying it, so the memory must
            // stay allocated until the bitmap is disposed.
            IntPtr FramePtr = Marshal.AllocHGlobal((Int32)(SX * SY));
            if (FramePtr == IntPtr.Zero)
            {
                Console.WriteLine("Cannot allocate memory: press any key to close the application");
            }
            else
            {
                // The stride equals SX, so rows are read as consecutive SX-byte runs with no
                // padding. FrameArray must be in row-major order, with pixel (x, y) at index y*SX
                // + x.
                Bitmap image = new Bitmap((Int32)SX, (Int32)SY, (Int32)SX, System.Drawing.Imaging.PixelFormat.Format8bppIndexed, FramePtr);

                if (image == null)
                {
                    Console.WriteLine("Cannot allocate memory: press any key to close the application");
                }
                else
                {
                    // Prepare GrayScale bitmpa
                    System.Drawing.Imaging.ColorPalette ColorPalette = image.Palette;
                    
                    // An 8-bit indexed bitmap maps each byte through a 256-entry palette. Setting
                    // entry i to (i, i, i) makes the byte value its own gray level: 0 is black,
                    // 255 is white and 128 is mid gray.
                    for (Int32 i = 0; i < ColorPalette.Entries.Length; i++)
                    {
                        ColorPalette.Entries[i] = Color.FromArgb(255, i, i, i);
                    }
                    // Palette returns a copy, so the edited entries take effect only when the copy
                    // is assigned back.
                    image.Palette = ColorPalette;

                    //Copy image to bitmap
                    Marshal.Copy(FrameArray, 0, FramePtr, (Int32)(SX * SY));

                    // The pixels are copied after the bitmap is created, and the bitmap reads
                    // FramePtr directly. Marshal.Copy throws if FrameArray has fewer than SX*SY
                    // bytes. Save must run before the finally block frees the memory.
                    try
                    {
                        image.Save(FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    finally
                    {
                        // The bitmap is released before the memory it wraps, even when Save throws.
                        image.Dispose();
                        Marshal.FreeHGlobal(FramePtr);
                    }
                }
            }
        }

        /// <summary>
        /// Global callback that manages acquisition messages and controls device capabilities
        /// </summary>
        public static int AcquisitionCallback(uint OccurredEventCode, int GetFrameErrorCode, uint EventInfo,
            byte[] FramePtr, int FrameSizeX, int FrameSizeY,
            double CurrentFrameRate, double NominalFrameRate, uint GB_Diagnostic, IntPtr UserDefinedParameters)
            {
                // An exception thrown while handling any event lands in the catch below, which
                // returns 0; every handled path returns 1.
                try
                {
                    //Check the error code
                    if (GetFrameErrorCode != 0)
                    {
                        // LastErrorCode is written before AcquisitionEnded. When CaptureObject's
                        // wait loop exits, it therefore already sees the error and returns it. No
                        // event handling runs on this call.
                        CaptureGlobals.LastErrorCode = GetFrameErrorCode;
                        Console.WriteLine("AcquisitionCallback: GetFrameErrorCode = " + GetFrameErrorCode);
                        CaptureGlobals.AcquisitionEnded = true;
                        return 1;
                    }

                    switch (OccurredEventCode)
                    {
                        case JALBELIX_AcquisitionEvents.JALBELIX_AE_SCANNER_STARTED:
                            break;

                        case JALBELIX_AcquisitionEvents.JALBELIX_AE_PREVIEW_PHASE_END:
                            // Tests the equipment mask that Main read. If the sound bit is set,
                            // the scanner's own sound routine plays; otherwise the call goes to
                            // CaptureGlobals.DSBeep, which does nothing in this program.
                            if ((CaptureGlobals.ExternalEquipment & JALBELIX_OptionalExternalEquipment.JALBELIX_OED_SOUND) != 0)
                            {
                                Console.WriteLine("END PREVIEW");
                                JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ExternalDevicesControlRoutines.JALBELIX_Sound(12, 2, 1);
                            }
                            else
                            {
                                CaptureGlobals.DSBeep(4000, 200);
                            }
                            break;

                        case JALBELIX_AcquisitionEvents.JALBELIX_AE_VALID_FRAME_ACQUIRED:
                            // CaptureObject polls this counter and asks non-roll acquisitions to
                            // stop once it exceeds 50.
                            CaptureGlobals.FrameNumber++;
                            // The value 0 and the two roll direction flags are not printed. Every
                            // other diagnostic value is written out.
                            if ((GB_Diagnostic != 0) && (GB_Diagnostic != JALBELIX_DiagnosticMessages.JALBELIX_DM_VSROLL_ROLL_DIRECTION_LEFT) && (GB_Diagnostic != JALBELIX_DiagnosticMessages.JALBELIX_DM_VSROLL_ROLL_DIRECTION_RIGHT))
                            {
                                Console.WriteLine("DIAGNOSTIC: " + GB_Diagnostic);
                            }

                            // ResetCaptureGlobals clears FirstFrameAcquired, so the placement
                            // prompt prints once per object, on that object's first valid frame.
                            if (CaptureGlobals.FirstFrameAcquired == false)
                            {
                                CaptureGlobals.FirstFrameAcquired = true;
                                Console.WriteLine();
                                Console.WriteLine("PUT THE OBJECT ON THE SCANNER");
                                Console.WriteLine();
                            }

                            CaptureGlobals.ImageContrast = 0;
                            CaptureGlobals.ImageSize = 0;
                            JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out CaptureGlobals.ImageContrast);
                            JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintSize(out CaptureGlobals.ImageSize);
                            CaptureGlobals.LastDiagnosticValue = GB_Diagnostic;
                            break;

                        case JALBELIX_AcquisitionEvents.JALBELIX_AE_ACQUISITION_END:
                            if ((CaptureGlobals.ExternalEquipment & JALBELIX_OptionalExternalEquipment.JALBELIX_OED_SOUND) != 0)
                            {
                                Console.WriteLine("Calling JALBELIX_Sound at the end of acquisition");
                                JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ExternalDevicesControlRoutines.JALBELIX_Sound(12, 4, 2);
                            }
                            else
                            {
                                CaptureGlobals.DSBeep(4000, 200);
                            }


                            // The finalization routine receives the frame buffer before the buffer
                            // is copied. The stored image is therefore whatever the buffer holds
                            // after that call.
                            JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_EndAcquisitionRoutines.JALBELIX_ImageFinalization(FramePtr);

                            // Array.CopyTo needs FullResolutionImage to be at least as long as the
                            // frame array, otherwise it throws and the catch block runs. Main
                            // sizes that buffer to MaxImageSizeX*MaxImageSizeY.
                            FramePtr.CopyTo(CaptureGlobals.FullResolutionImage, 0);
                            CaptureGlobals.FullResolutionSizeX = (uint)FrameSizeX;
                            CaptureGlobals.FullResolutionSizeY = (uint)FrameSizeY;

                            CaptureGlobals.LastDiagnosticValue = GB_Diagnostic;
                            CaptureGlobals.ImageContrast = 0;
                            CaptureGlobals.ImageSize = 0;
                            JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintContrast(out CaptureGlobals.ImageContrast);
                            JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ValidFrameAcquiredRoutines.JALBELIX_GetFingerprintSize(out CaptureGlobals.ImageSize);
                            // Set only after the image, sizes and measurements are stored, because
                            // CaptureObject leaves its wait loop as soon as this becomes true, and
                            // Main then saves FullResolutionImage.
                            CaptureGlobals.AcquisitionEnded = true;
                            break;

                        case 3:
                            break;

                    }

                    return 1;
                }

                catch (Exception e)
                {
                    // On any exception the acquisition is stopped and 0 is returned.
                    // AcquisitionEnded and LastErrorCode are left unchanged here.
                    JALBELIX.JALBELIX_LibraryFunctions.JALBELIX_ScanningRoutines.JALBELIX_StopAcquisition();
                    Console.WriteLine("Exception in acquisitioncallback: " + e.Message);
                    return 0;
                }
            }
        


        /// <summary>
        /// Resets the acquisition state before capturing an object
        /// </summary>
        public static void ResetCaptureGlobals()
        {
            // Clears the per-capture state that the callback and the wait loop depend on.
            // FullResolutionImage and its sizes are not touched, so they keep the previous
            // object's data until a new end event overwrites them.
            CaptureGlobals.AcquisitionEnded = false;
            CaptureGlobals.FrameNumber = 0;
            CaptureGlobals.ImageContrast = 0;
            CaptureGlobals.ImageSize = 0;
            CaptureGlobals.LastDiagnosticValue = 0;
            CaptureGlobals.LastErrorCode = 0;
            CaptureGlobals.FirstFrameAcquired = false;
        }
    }
}
