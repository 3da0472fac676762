/*
 * Exposes the GBMSGUI interface as flat static functions that take raw pointers and plain values.
 * Each function turns incoming strings into managed strings, forwards to the single GBMSGUI
 * instance in GlobalObjects or to a static scan-type query on GBMSGUI, and writes outputs back
 * through the caller's pointers. The int status from the managed call is returned unchanged. Image
 * bytes travel through a temporary managed array that is copied into the caller's buffer only when
 * the call reports a usable image.
 */
using GBMSGUI_NET;
using System;
using System.Runtime.InteropServices;
using System.Globalization;

/// <summary>
/// Flat entry points forwarding to the shared GlobalObjects.MyGUI instance, or to the static
/// scan-type queries.
/// </summary>
internal class Module1 {
	/// <summary>
	/// new string(sbyte*) reads bytes up to the first zero byte and decodes them with the
	/// platform's default ANSI encoding. CreateSpecificCulture throws CultureNotFoundException for
	/// an unknown name, so a bad name comes out as an exception, not as a status code.
	/// </summary>
	internal unsafe static int GBMSGUI_SetLanguage(sbyte* CultureName) {
		CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(new string(CultureName));
		return GlobalObjects.MyGUI.SetLanguage(cultureInfo);
	}
	internal unsafe static void GBMSGUI_GetVersion(int* Major, int* Minor, int* Build, int* Revision) {
		int revision;
		int build;
		int minor;
		int major;
		// The pointers are dereferenced after the call with no null test, so all four must point
		// to writable int storage.
		GlobalObjects.MyGUI.GetVersion(out major, out minor, out build, out revision);
		*Major = major;
		*Minor = minor;
		*Build = build;
		*Revision = revision;
	}
	/// <summary>
	/// U1 marshals Maximized as one byte, where zero means false.
	/// </summary>
	internal static int GBMSGUI_SetWindowSizeAndPosition(int Left, int Top, int Width, int Height, [MarshalAs(UnmanagedType.U1)] bool Maximized) {
		return GlobalObjects.MyGUI.SetWindowSizeAndPosition(Left, Top, Width, Height, Maximized);
	}
	internal unsafe static int GBMSGUI_GetWindowSizeAndPosition(int* Left, int* Top, int* Width, int* Height, bool* Maximized) {
		bool maximized;
		int height;
		int width;
		int top;
		int left;
		// The status is returned as is, and all five outputs are written back whatever it is.
		// Maximized is stored as a one-byte managed bool.
		int result = GlobalObjects.MyGUI.GetWindowSizeAndPosition(out left, out top, out width, out height, out maximized);
		*Left = left;
		*Top = top;
		*Width = width;
		*Height = height;
		*Maximized = maximized;
		return result;
	}
	/// <summary>
	/// This setter and the ones after it check and convert nothing. The GBMSGUI instance receives
	/// the thresholds, masks and IDs exactly as given.
	/// </summary>
	internal static int GBMSGUI_SetArtefactsThresholds(int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetArtefactsThresholds(Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetQualityAlgorithm(int AlgorithmID) {
		return GlobalObjects.MyGUI.SetQualityAlgorithm(AlgorithmID);
	}
	internal static int GBMSGUI_SetPatternValidityThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetPatternValidityThreshold(Threshold);
	}
	internal static int GBMSGUI_SetPatternCompletenessThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetPatternCompletenessThreshold(Threshold);
	}
	internal static int GBMSGUI_SetLowerPalmCompletenessThresholds(int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetLowerPalmCompletenessThresholds(Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetInclinationThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetInclinationThreshold(Threshold);
	}
	internal static int GBMSGUI_SetBlockAutoCaptureMask(uint Mask) {
		return GlobalObjects.MyGUI.SetBlockAutoCaptureMask(Mask);
	}
	internal static int GBMSGUI_SetBlockAutoCaptureContrast([MarshalAs(UnmanagedType.U1)] bool Flag) {
		return GlobalObjects.MyGUI.SetBlockAutoCaptureContrast(Flag);
	}
	internal static int GBMSGUI_SetImageSize(uint ScannedObjectID, uint Width, uint Height) {
		return GlobalObjects.MyGUI.SetImageSize(ScannedObjectID, Width, Height);
	}
	internal static int GBMSGUI_SetContrastThresholds(uint ScannedObjectID, int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetContrastThresholds(ScannedObjectID, Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetQualityThresholds(uint ScannedObjectID, int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetQualityThresholds(ScannedObjectID, Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetSegmentImageSize(uint ScannedObjectID, int Index, uint Width, uint Height) {
		return GlobalObjects.MyGUI.SetSegmentImageSize(ScannedObjectID, Index, Width, Height);
	}
	internal static int GBMSGUI_SetSegmentQualityThresholds(uint ScannedObjectID, int Index, int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetSegmentQualityThresholds(ScannedObjectID, Index, Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetSegmentUnavailabilityReason(uint ScannedObjectID, int Index, int Reason) {
		return GlobalObjects.MyGUI.SetSegmentUnavailabilityReason(ScannedObjectID, Index, Reason);
	}
	internal static int GBMSGUI_SetIgnoreDiagnosticMask(uint Mask) {
		return GlobalObjects.MyGUI.SetIgnoreDiagnosticMask(Mask);
	}
	internal static int GBMSGUI_SetFlatFingerOnRollArea([MarshalAs(UnmanagedType.U1)] bool FlatFingerOnRollArea) {
		return GlobalObjects.MyGUI.SetFlatFingerOnRollArea(FlatFingerOnRollArea);
	}
	internal static int GBMSGUI_SelectFingerContactEvaluationMode(int Mode) {
		return GlobalObjects.MyGUI.SelectFingerContactEvaluationMode(Mode);
	}
	/// <summary>
	/// new string(char*) reads UTF-16 characters up to the first zero character, so PersonID must
	/// be zero-terminated.
	/// </summary>
	internal unsafe static int GBMSGUI_StartSession(int AcquisitionMode, char* PersonID, uint Options) {
		return GlobalObjects.MyGUI.StartSession(AcquisitionMode, new string(PersonID), Options);
	}
	internal unsafe static int GBMSGUI_Acquire(uint ScannedObjectID, uint Options, byte* ImageBuffer, uint ImageBufferSize, int* ImageSizeX, int* ImageSizeY, int* Dpi) {
		byte[] array = null;
		// When ImageBuffer is null, a null array is forwarded and nothing is copied back, so only
		// the size and dpi outputs are filled.
		bool hasImageBuffer = ImageBuffer != null;
		if (hasImageBuffer)
		{
			array = new byte[(int)ImageBufferSize];
		}
		// out *ImageSizeX passes the caller's own int storage as the out target, so the size and
		// dpi values land there directly with no copy-back step.
		int result = GlobalObjects.MyGUI.Acquire(ScannedObjectID, Options, array, out *ImageSizeX, out *ImageSizeY, out *Dpi);
		// The copy runs only on status 0. On any other status the caller's buffer is left
		// untouched.
		if (result == 0 && hasImageBuffer)
		{
			IntPtr ptr = new IntPtr(ImageBuffer);
			// All ImageBufferSize bytes are copied, not just the image. With a 1000-byte buffer
			// and a 20 by 30 image, all 1000 bytes are written, and the last 400 hold whatever the
			// managed call left there (zeros if it wrote nothing). The checked cast throws
			// OverflowException for sizes above int.MaxValue.
			Marshal.Copy(array, 0, ptr, checked((int)ImageBufferSize));
		}
		return result;
	}
	internal unsafe static int GBMSGUI_GetIAFISQuality(uint ScannedObjectID, int QualityAlgorithm, int* Quality) {
		return GlobalObjects.MyGUI.GetIAFISQuality(ScannedObjectID, QualityAlgorithm, out *Quality);
	}
	internal unsafe static int GBMSGUI_GetUnavailabilityReason(uint ScannedObjectID, int* Reason) {
		return GlobalObjects.MyGUI.GetUnavailabilityReason(ScannedObjectID, out *Reason);
	}
	internal unsafe static int GBMSGUI_GetSegmentationResult(int Index, int QualityAlgorithmID, bool* SegmentAvailable, int* Left, int* Top, int* Right, int* Bottom, int* UnavailabilityReason, int* FingerprintQuality, byte* ImageBuffer, int ImageBufferSize, int* ImageSizeX, int* ImageSizeY, int* Dpi) {
		byte[] array = null;
		if (ImageBuffer != null)
		{
			array = new byte[ImageBufferSize];
		}
		// SegmentAvailable, like the other outputs, is written straight into the caller's memory
		// through its out target, which is why the test below can read it.
		int result = GlobalObjects.MyGUI.GetSegmentationResult(Index, QualityAlgorithmID, out *SegmentAvailable, out *Left, out *Top, out *Right, out *Bottom, out *UnavailabilityReason, out *FingerprintQuality, array, out *ImageSizeX, out *ImageSizeY, out *Dpi);
		// Unlike Acquire, the copy depends on SegmentAvailable instead of the status code. A
		// segment marked available is copied even when the status is non-zero, and an unavailable
		// one leaves the caller's buffer untouched even on success.
		if (ImageBuffer != null && *SegmentAvailable)
		{
			IntPtr ptr = new IntPtr(ImageBuffer);
			// The whole temporary array of ImageBufferSize bytes is copied, whatever the reported
			// image size.
			Marshal.Copy(array, 0, ptr, ImageBufferSize);
		}
		return result;
	}
	internal static int GBMSGUI_StopSession() {
		return GlobalObjects.MyGUI.StopSession();
	}
	/// <summary>
	/// Returns the instance's stored error code. No call in this class sets it.
	/// </summary>
	internal static int GBMSGUI_GetErrorCode() {
		return GlobalObjects.MyGUI.GetErrorCode();
	}
	/// <summary>
	/// The scan-type queries call static members of GBMSGUI, so they need no instance and never
	/// touch GlobalObjects. U1 returns each answer as a single byte, 1 for true and 0 for false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsSlap(uint ScanObjID) {
		return GBMSGUI.IsSlap(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsRolled(uint ScanObjID) {
		return GBMSGUI.IsRolled(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsSingleFinger(uint ScanObjID) {
		return GBMSGUI.IsSingleFinger(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsFlatSingleFinger(uint ScanObjID) {
		return GBMSGUI.IsFlatSingleFinger(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsPalm(uint ScanObjID) {
		return GBMSGUI.IsPalm(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsLowerPalm(uint ScanObjID) {
		return GBMSGUI.IsLowerPalm(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsUpperPalm(uint ScanObjID) {
		return GBMSGUI.IsUpperPalm(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsWritersPalm(uint ScanObjID) {
		return GBMSGUI.IsWritersPalm(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsRolledJoint(uint ScanObjID) {
		return GBMSGUI.IsRolledJoint(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsFlatJoint(uint ScanObjID) {
		return GBMSGUI.IsFlatJoint(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsFlatJointSide(uint ScanObjID) {
		return GBMSGUI.IsFlatJointSide(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsJoint(uint ScanObjID) {
		return GBMSGUI.IsJoint(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsRolledTip(uint ScanObjID) {
		return GBMSGUI.IsRolledTip(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsRolledThenar(uint ScanObjID) {
		return GBMSGUI.IsRolledThenar(ScanObjID);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsThumbJoint(uint ScanObjID) {
		return GBMSGUI.IsThumbJoint(ScanObjID);
	}
	internal static int GBMSGUI_SetAdaptiveRollDirection(int Direction) {
		return GlobalObjects.MyGUI.SetAdaptiveRollDirection(Direction);
	}
	internal static int GBMSGUI_SetRollArea(int RollArea) {
		return GlobalObjects.MyGUI.SetRollArea(RollArea);
	}
	/// <summary>
	/// Enable stays an int and is forwarded without turning it into a bool.
	/// </summary>
	internal static int GBMSGUI_EnableBlockAutocaptureLedColorFeedback(int Enable) {
		return GlobalObjects.MyGUI.EnableBlockAutocaptureLedColorFeedback(Enable);
	}
	internal static int GBMSGUI_SetUpperLowerPalmIdentityCheckThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetUpperLowerPalmIdentityCheckThreshold(Threshold);
	}
	internal static int GBMSGUI_SetPalmInclinationThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetPalmInclinationThreshold(Threshold);
	}
	internal static int GBMSGUI_SetInterdigitalCompletenessThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetInterdigitalCompletenessThreshold(Threshold);
	}
	internal static int GBMSGUI_SetFingerPhalangesCompletenessThreshold(int Threshold) {
		return GlobalObjects.MyGUI.SetFingerPhalangesCompletenessThreshold(Threshold);
	}
	internal static int GBMSGUI_SetInterdigitalQualityThresholds(int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetInterdigitalQualityThresholds(Threshold1, Threshold2);
	}
	internal static int GBMSGUI_SetFingerPhalangesQualityThresholds(int Threshold1, int Threshold2) {
		return GlobalObjects.MyGUI.SetFingerPhalangesQualityThresholds(Threshold1, Threshold2);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GBMSGUI_IsRolledHypothenar(uint ScanObjID) {
		return GBMSGUI.IsRolledHypothenar(ScanObjID);
	}
	/// <summary>
	/// Timeout is forwarded unchanged. Any unit or range rule lies with the GBMSGUI instance.
	/// </summary>
	internal static int GBMSGUI_SetLiveSegmEvalTimeout(int Timeout) {
		return GlobalObjects.MyGUI.SetLiveSegmEvalTimeout(Timeout);
	}
}
/// <summary>
/// Process-wide state shared by every entry point; MyGUI is created with it, before any
/// instance-forwarding call.
/// </summary>
internal class GlobalObjects {
	/// <summary>
	/// Built by the type initializer the first time GlobalObjects is accessed, so the first
	/// instance-forwarding call in Module1 constructs it. If the GBMSGUI constructor throws, that
	/// access and every later one fail with TypeInitializationException.
	/// </summary>
	public static GBMSGUI MyGUI = new GBMSGUI();
	/// <summary>
	/// A static delegate of type GBMSGUI.AfterStartCallback. It stays null until something assigns
	/// it.
	/// </summary>
	public static GBMSGUI.AfterStartCallback AfterStartCallback;
}
