/*
 * Drives the hideable-dialog store through Module1 with strings from Native.Text, then reads the
 * same entry through TaskDialog.HideableDialogSettingsDictionary, showing that both sides use one
 * store.
 */
using Autodesk.Windows;
using Xunit;

namespace Std.Tests
{
    /// <summary>The "don't show again" store as the native host calls it.</summary>
    public unsafe class HideableDialogSettingsTests
    {
        [Fact]
        public void RegisteredDialogIsFoundAndItsResultAndTextsAreKept()
        {
            AdHideableDialogSettingsDictionary* store = Module1.GetHideableDialogSettingsDictionary();

            Assert.True(Module1.RegisterHideableDialog(store, Native.Text("SaveDrawing"), Native.Text("Save the drawing?"), Native.Text("Files"), Native.Text("Editor"), Native.Text("save.png")));
            Assert.True(Module1.ContainsDialogId(store, Native.Text("SaveDrawing")));
            // Id lookup is case sensitive.
            Assert.False(Module1.ContainsDialogId(store, Native.Text("savedrawing")));

            Assert.True(Module1.SetSavedResult(store, Native.Text("SaveDrawing"), 6));
            Assert.Equal(6, Module1.GetSavedResult(store, Native.Text("SaveDrawing")));
            Assert.False(Module1.SetSavedResult(store, Native.Text("Unknown"), 6));
            // An id that was never registered cannot be set and reads 0.
            Assert.Equal(0, Module1.GetSavedResult(store, Native.Text("Unknown")));

            // StoreValue replaces only the title; category, application and preview keep their
            // registered values.
            Assert.True(Module1.StoreValue(store, Native.Text("SaveDrawing"), Native.Text("Save it?")));
            var settings = TaskDialog.HideableDialogSettingsDictionary["SaveDrawing"];
            Assert.Equal(new[] { "Save it?", "Files", "Editor", "save.png" }, new[] { settings.Title, settings.Category, settings.Application, settings.Preview });
            Assert.Equal(6, settings.Result);
            // The getter hands back the same pointer on each call.
            Assert.True(store == Module1.GetHideableDialogSettingsDictionary());
        }
    }
}
