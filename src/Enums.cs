/*
 * Declares three integer-backed enums that COM clients see through their GUIDs: a capture mode
 * (off, on, append), a unit choice between bytes and seconds, and a window state (normal,
 * minimized, maximized).
 */
namespace Realterm {
    using System.Runtime.InteropServices;

    ///EnumCaptureMode
    [GuidAttribute("E784A621-479F-11D5-BA0C-0000E108B24C")]
    public enum EnumCaptureMode {
        
        /// <summary>
        /// Each member carries an explicit value starting at 0, and COM callers exchange these as
        /// plain integers, so renumbering or reordering changes what existing callers mean.
        /// </summary>
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FReadOnly | System.Runtime.InteropServices.TypeLibVarFlags.FSource)]
        cmOff = 0,
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FReadOnly | System.Runtime.InteropServices.TypeLibVarFlags.FSource)]
        cmOn = 1,
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FReadOnly | System.Runtime.InteropServices.TypeLibVarFlags.FSource)]
        cmAppend = 2,
    }

    ///EnumUnits
    [GuidAttribute("BBACFE20-485E-11D5-BA0C-0000E108B24C")]
    public enum EnumUnits {
        
        /// <summary>
        /// These two members are flagged bindable and read-only in the type library, unlike the
        /// window states below, which are only bindable.
        /// </summary>
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FReadOnly | System.Runtime.InteropServices.TypeLibVarFlags.FBindable)]
        Bytes = 0,
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FReadOnly | System.Runtime.InteropServices.TypeLibVarFlags.FBindable)]
        Secs = 1,
    }

    ///EnumWindowState
    [GuidAttribute("E784A623-479F-11D5-BA0C-0000E108B24C")]
    public enum EnumWindowState {
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FBindable)]
        wsNormal = 0,
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FBindable)]
        wsMinimized = 1,
        
        [TypeLibVarAttribute(System.Runtime.InteropServices.TypeLibVarFlags.FBindable)]
        wsMaximized = 2,
    }

}
