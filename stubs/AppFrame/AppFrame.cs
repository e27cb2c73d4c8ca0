// Stand-in for the host application's UI library (Autodesk.Windows, Autodesk.Windows.ToolBars,
// Autodesk.Internal.Windows, Autodesk.Private.Windows.ToolBars, Autodesk.UICore,
// Autodesk.AppFrameworkLegacyWrapper): the members part 002 calls, with the base types its casts
// need. It draws no UI of its own: the settings store and the window defaults keep what they are
// given, the ribbon and frame flags are plain properties, and the task dialogs hold their texts.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Autodesk.Internal.Windows
{
    public class ToolTip : System.Windows.Controls.ToolTip
    {
        public System.Windows.Media.Color BackgroundStartColor { get; set; }
        public System.Windows.Media.Color BackgroundEndColor { get; set; }
        public int FadeInTime { get; set; }
        public int FadeoutTime { get; set; }
        public bool IsHelpEnabled { get; set; }

        public void Show() { IsOpen = true; }
        public void Show(int x, int y) { HorizontalOffset = x; VerticalOffset = y; IsOpen = true; }
        public void Close(bool animate) { IsOpen = false; }
        /// <summary>Plays the tip's video clip; this stand-in has none.</summary>
        public bool PlayVideoToolClip() { return false; }
    }

    /// <summary>What is kept for a dialog whose user chose "don't show again".</summary>
    public class HideableDialogSettings
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Category { get; set; }
        public string Application { get; set; }
        public string Preview { get; set; }
        public int Result { get; set; }
    }

    public class HideableDialogSettingsDictionary : Dictionary<string, HideableDialogSettings>
    {
        public void Add(HideableDialogSettings settings) { Add(settings.Id, settings); }
    }

    public interface ITaskDialogVerificationHandler
    {
    }
}

namespace Autodesk.Windows
{
    using Autodesk.Internal.Windows;

    public enum TaskDialogIcon { None, Information, Warning, Error, Shield }

    public struct TaskDialogButton
    {
        public int ButtonId { get; set; }
        public string ButtonText { get; set; }
    }

    public class TaskDialogButtonCollection : List<TaskDialogButton>
    {
    }

    public class TaskDialogCallbackArgs : EventArgs
    {
    }

    public static class TaskDialog
    {
        public static HideableDialogSettingsDictionary HideableDialogSettingsDictionary { get; } = new HideableDialogSettingsDictionary();
        public static string DefaultWindowTitle { get; set; }
        public static System.Drawing.Icon DefaultWindowIcon { get; set; }
        /// <summary>The handler asked whether a dialog's "don't show again" box may be ticked.</summary>
        public static ITaskDialogVerificationHandler VerificationHandler { get; set; }
    }

    /// <summary>A task dialog while it is shown: its texts, enabled buttons and verification state.</summary>
    public class ActiveTaskDialog
    {
        public string ContentText { get; private set; }
        public string MainInstruction { get; private set; }
        public Dictionary<int, bool> EnabledButtons { get; } = new Dictionary<int, bool>();
        public bool VerificationChecked { get; private set; }

        public bool SetContentText(string text) { ContentText = text; return true; }
        public bool SetMainInstruction(string text) { MainInstruction = text; return true; }
        public void EnableButton(int buttonId, bool enable) { EnabledButtons[buttonId] = enable; }
        public void ClickVerification(bool checkedState, bool setKeyboardFocusToCheckBox) { VerificationChecked = checkedState; }
    }

    public class RibbonItem : INotifyPropertyChanged
    {
        private bool isVisible = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsVisible))); }
        }
    }

    public class RibbonControl : FrameworkElement
    {
        public bool OffsetTabs { get; set; }
    }

    public class KeyTipManager
    {
        public bool IsTextEntryInProgress() { return false; }
    }

    public class ComponentManagerSettings
    {
        public KeyTipManager KeyTipManager { get; } = new KeyTipManager();
    }

    public static class ComponentManager
    {
        public static Autodesk.Private.Windows.ToolBars.ToolBarControl InfoCenterToolBar { get; set; }
        public static RibbonControl Ribbon { get; set; }
        public static ComponentManagerSettings Settings { get; } = new ComponentManagerSettings();
        public static bool IsApplicationButtonVisible { get; set; }
        public static bool IsApplicationButtonEnabled { get; set; }
        public static bool IsApplicationFrameEnabled { get; set; }
        public static bool IsVistaCompositionEnabled { get; set; }
        public static bool IsApplicationActive { get; set; }
        public static bool IsNCActive { get; set; }
        /// <summary>Offers the help key to the frame; this stand-in handles none.</summary>
        public static bool ProcessHelp() { return false; }
    }
}

namespace Autodesk.Windows.ToolBars
{
    public class QuickAccessToolBarSource
    {
        public bool IsShowMenuBarCommandVisible { get; set; }
        public bool IsMenuBarVisible { get; set; }
    }
}

namespace Autodesk.Private.Windows.ToolBars
{
    public class ToolBarControl : FrameworkElement
    {
    }
}

namespace Autodesk.UICore
{
    public static class AdMessageBox
    {
        public enum StandardButton { None = 0, Ok = 1, Cancel = 2, Yes = 4, No = 8, Retry = 16, Close = 32 }
    }
}

namespace Autodesk.AppFrameworkLegacyWrapper
{
    /// <summary>The legacy wrapper's namespace, imported by part 002; nothing of it is called.</summary>
    internal static class NamespaceMarker { }
}
