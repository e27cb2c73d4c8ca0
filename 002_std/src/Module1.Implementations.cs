/*
 * Bridges native-style dialog and tooltip structures, laid out as raw 32-bit memory, to managed
 * TaskDialog, HideableDialogSettings and ToolTip objects. Native structs hold managed objects
 * through GCHandle values stored at fixed offsets; each call turns the stored int back into a
 * GCHandle and reads its Target. Button arrays are 8-byte records, an int id at offset 0 and an
 * owned wide-string pointer at offset 4, which the clone, insert, free and read helpers all share.
 * The tree helpers walk nodes with left, parent and right links at offsets 0, 4 and 8.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;

using Autodesk.Windows;
using System.Drawing;
using Autodesk.Internal.Windows;

using ToolTip = Autodesk.Internal.Windows.ToolTip;
using Color = System.Windows.Media.Color;

internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the address of the node's colour byte, 0x18 bytes into the node.
    /// </summary>
    internal static sbyte* GetNodeColorPtr(TreeNodes._Node* _Pnode)
    {
        return (sbyte*)((long)_Pnode + 0x18L);
    }

    /// <summary>
    /// Returns the address of the node's nil-marker byte at offset 0x19; EraseSubtree stops at any
    /// node whose byte here is nonzero.
    /// </summary>
    internal static sbyte* GetNodeIsNilPtr(TreeNodes._Node* _Pnode)
    {
        return (sbyte*)((long)_Pnode + 0x19L);
    }

    internal static TreeNodes._Node** GetLeftLinkPtr(TreeNodes._Node* _Pnode)
    {
        return (TreeNodes._Node**)_Pnode;
    }

    /// <summary>
    /// Pointers are 4 bytes wide in this layout, so the parent link follows the left link at offset
    /// 4.
    /// </summary>
    internal static TreeNodes._Node** GetParentLinkPtr(TreeNodes._Node* _Pnode)
    {
        return (TreeNodes._Node**)((long)_Pnode + 0x4L);
    }

    /// <summary>
    /// The right link sits at offset 8, after the left and parent links.
    /// </summary>
    internal static TreeNodes._Node** GetRightLinkPtr(TreeNodes._Node* _Pnode)
    {
        return (TreeNodes._Node**)((long)_Pnode + 0x8L);
    }

    /// <summary>
    /// Frees every node below and including _Rootnode: it recurses into each right subtree and
    /// walks left links in a loop, so recursion depth follows right links only.
    /// </summary>
    internal static void EraseSubtree(TreeHead* self, TreeNodes._Node* _Rootnode)
    {
        TreeNodes._Node* ptr;
        ptr = _Rootnode;
        // A nil root means an empty subtree, so nothing is freed.
        if (*(sbyte*)((long)_Rootnode + 0x19L) == 0)
        {
            do
            {
                EraseSubtree(self, (TreeNodes._Node*)(*(int*)((long)ptr + 0x8L)));
                // The left link is read before the node is deleted, because it can't be read
                // afterwards.
                ptr = (TreeNodes._Node*)(*(int*)((long)ptr + 0x0L));
                delete(_Rootnode);
                _Rootnode = ptr;
            } while (*(sbyte*)((long)ptr + 0x19L) == 0);
        }
        return;
    }

    /// <summary>
    /// The head node pointer is at self+0x18, and the root is stored in that head's parent link at
    /// offset 4.
    /// </summary>
    internal static TreeNodes._Node** GetRootLinkPtr(TreeHead* self)
    {
        return (TreeNodes._Node**)(*(int*)((long)self + 0x18L) + 0x4L);
    }

    /// <summary>
    /// Only the pointer is used; self and param_2 have no effect on the result.
    /// </summary>
    internal static void FreeNode(TreeAllocator* self, TreeNodes._Node* _Ptr, uint param_2)
    {
        delete(_Ptr);
        return;
    }

    internal static void FreeHeadNode(MapHeadAllocator* self)
    {
        // The head node pointer is the allocator's first field, and the memory it points to is
        // deleted.
        delete((void*)(*(int*)self));
        return;
    }

    internal static char* wcschr(char* _Str, char _Ch)
    {
        return FindWideChar(_Str, _Ch);

    }

    internal static HICON__* GetIcon(Icon icon)
    {
        HICON__* result;
        // The Icon keeps ownership of its handle; the caller gets the same handle value, not a
        // copy.
        result = (HICON__*)icon.Handle.ToPointer();
        return result;
    }

    /// <summary>
    /// Returns 1 when the pointer is null or the first UTF-16 unit is the terminator, otherwise 0,
    /// as an int rather than a bool.
    /// </summary>
    internal static int IsNullOrEmpty(char* pszStr)
    {
        int result;
        if (pszStr != null && *(ushort*)pszStr != 0)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same 1/0 convention as the pointer overload, for a managed string.
    /// </summary>
    internal static int IsNullOrEmpty(string str)
    {
        int result;
        if (!(str != null) || str == "")
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal static AdTaskDialogVerificationHandler* AdGetTaskDialogVerificationHandler()
    {
        return GetVerificationHandler();
    }

    /// <summary>
    /// Lazily creates one process-wide dictionary wrapper and wires its GCHandle to
    /// TaskDialog.HideableDialogSettingsDictionary; later calls return the cached pointer.
    /// </summary>
    internal static AdHideableDialogSettingsDictionary* GetHideableDialogSettingsDictionary()
    {
        IntPtr intPtr;
        if (Module1.hideableSettingsDictionary == null)
        {
            AdHideableDialogSettingsDictionary* ptr;
            // Four bytes are allocated and then constructed in place by CreateHideableSettings.
            AdHideableDialogSettingsDictionary* ptr2 = (AdHideableDialogSettingsDictionary*)@new(0x4u);
            bool exiting = false;
            try
            {
                if (ptr2 != null)
                {
                    ptr = CreateHideableSettings(ptr2);
                }
                else
                {
                    ptr = null;
                }
                // The flag is only set after construction returns, so the finally block frees the
                // raw memory only when CreateHideableSettings threw.
                exiting = true;
            }
            finally
            {
                if (!exiting)
                {
                    delete(ptr2);
                }
            }
            Module1.hideableSettingsDictionary = ptr;
            AdImpHideableDialogSettingsDictionary* value;
            // The wrapper's first field points to the implementation object, whose own first field
            // holds the GCHandle that is retargeted below.
            value = (AdImpHideableDialogSettingsDictionary*)(*(int*)Module1.hideableSettingsDictionary);
            HideableDialogSettingsDictionary hideableDialogSettingsDictionary;
            hideableDialogSettingsDictionary = TaskDialog.HideableDialogSettingsDictionary;
            intPtr = new IntPtr(*(int*)value);
            GCHandle handle = (GCHandle)intPtr;
            handle.Target = hideableDialogSettingsDictionary;
        }
        return Module1.hideableSettingsDictionary;
    }

    /// <summary>
    /// Returns 0 for a null array and 1 otherwise, freeing each non-null button text and then the
    /// array itself.
    /// </summary>
    internal static int FreeButtons(AdImpTaskDialog* self, _TASKDIALOG_BUTTON* pButtons, uint nButtons)
    {
        if (pButtons == null)
        {
            return 0;
        }
        if (0u < nButtons)
        {
            // The walk starts at offset 4 of the first record, the text pointer, and advances 8
            // bytes per record.
            _TASKDIALOG_BUTTON* textSlot = (_TASKDIALOG_BUTTON*)((long)pButtons + 0x4L);
            uint remaining = nButtons;
            do
            {
                uint text = (uint)(*(int*)((long)textSlot + 0x0L));
                if (text != 0u)
                {
                    DeleteArray((void*)text);
                }
                textSlot = (_TASKDIALOG_BUTTON*)((long)textSlot + 0x8L);
                remaining -= 1u;
            } while (remaining > 0u);
        }
        DeleteArray(pButtons);
        return 1;
    }

    /// <summary>
    /// Replaces *pszClone with a newly allocated copy of pszVal, freeing any earlier value first so
    /// the slot never leaks on reuse.
    /// </summary>
    internal static int CloneString(AdImpTaskDialog* self, char* pszVal, char** pszClone)
    {
        uint length;
        char* end;
        char* clone;
        uint lengthWithTerminator;
        uint old = (uint)(*(int*)((long)pszClone + 0x0L));
        if (old != 0u)
        {
            delete((void*)old);
            *(int*)((long)pszClone + 0x0L) = 0;
        }
        length = 0u;
        // A null or empty source leaves length at 0, so the clone is a single terminator.
        if (pszVal != null && *(ushort*)pszVal != 0)
        {
            end = pszVal;
            do
            {
                end = (char*)((long)end + 0x2L);
            } while (*(short*)((long)end + 0x0L) != 0);
            // The byte distance is halved to get the character count. For example, "OK" ends 4
            // bytes past its start, so length is 2 and the buffer takes (2+1)*2 = 6 bytes.
            length = (uint)(((long)end - (long)pszVal) >> 1);
        }
        // Requests (length+1)*2 bytes; if length+1 exceeds 0x7fffffff, doubling would overflow, so
        // uint.MaxValue is requested instead.
        clone = (char*)NewArray((((lengthWithTerminator = length + 0x1u) <= 0x7fffffffu) ? (lengthWithTerminator << 1) : uint.MaxValue));
        wcsncpy_s(clone, length + 0x1u, pszVal, length);
        *(short*)((uint)(length * 0x2u) + (long)clone) = 0;
        *(int*)((long)pszClone + 0x0L) = (int)clone;
        return 1;
    }

    /// <summary>
    /// Grows the button array by one: deep-copies the old records into a new array, appends the new
    /// id and text, publishes the new array, then frees the old one and its texts.
    /// </summary>
    internal static int InsertButton(AdImpTaskDialog* self, char* pszNewBtnText, int newBtnId, _TASKDIALOG_BUTTON** pTargetArray, int numBtnsInTargetArray)
    {
        _TASKDIALOG_BUTTON* textSlot;
        int index;
        _TASKDIALOG_BUTTON* oldButtons = (_TASKDIALOG_BUTTON*)(*(int*)pTargetArray);
        // Allocates (count+1)*8 bytes, so 3 existing buttons give 32 bytes; counts above 536870911
        // would overflow the multiply, so -1 is passed instead.
        _TASKDIALOG_BUTTON* newButtons = (_TASKDIALOG_BUTTON*)NewArray((uint)(((uint)(numBtnsInTargetArray + 0x1) <= 536870911u) ? ((numBtnsInTargetArray + 0x1) << 3) : (-1)));
        index = 0;
        if (0 < numBtnsInTargetArray)
        {
            textSlot = (_TASKDIALOG_BUTTON*)((long)newButtons + 0x4L);
            // Adding this byte distance to a slot in the new array gives the matching slot in the
            // old one, letting one pointer walk both arrays.
            long sourceOffset = (long)oldButtons - (long)newButtons;
            // Each text slot is zeroed before CloneString, which frees any nonzero value it finds
            // there.
            do
            {
                *(int*)((long)textSlot - 0x4L) = *(int*)((int)(index * 0x8) + (long)oldButtons + 0x0L);
                *(int*)((long)textSlot + 0x0L) = 0;
                CloneString(self, (char*)(*(int*)(sourceOffset + (long)textSlot + 0x0L)), (char**)textSlot);
                index += 0x1;
                textSlot = (_TASKDIALOG_BUTTON*)((long)textSlot + 0x8L);
            } while (index < numBtnsInTargetArray);
        }
        *(int*)((int)(index * 0x8) + (long)newButtons + 0x0L) = newBtnId;
        *(int*)((int)(index * 0x8) + (long)newButtons + 0x4L) = 0;
        // The new record lands at index numBtnsInTargetArray, right after the copied ones, with
        // its text slot already zeroed.
        CloneString(self, pszNewBtnText, (char**)((int)(index * 0x8) + (long)newButtons + 0x4L));
        *(int*)((long)pTargetArray + 0x0L) = (int)newButtons;
        // The old array is freed only after the new one is stored in pTargetArray, so the target
        // never holds a freed pointer.
        if (oldButtons != null)
        {
            if (0u < (uint)numBtnsInTargetArray)
            {
                _TASKDIALOG_BUTTON* oldTextSlot = (_TASKDIALOG_BUTTON*)((long)oldButtons + 0x4L);
                int remaining = numBtnsInTargetArray;
                do
                {
                    uint text = (uint)(*(int*)((long)oldTextSlot + 0x0L));
                    if (text != 0u)
                    {
                        DeleteArray((void*)text);
                    }
                    oldTextSlot = (_TASKDIALOG_BUTTON*)((long)oldTextSlot + 0x8L);
                    remaining -= 1;
                } while ((uint)remaining > 0u);
            }
            DeleteArray(oldButtons);
        }
        return 1;
    }

    /// <summary>
    /// Deep-copies nButtons records from pSrcButtons into a new array stored in *pClone, first
    /// freeing any array already there.
    /// </summary>
    internal static int CloneButtons(AdImpTaskDialog* self, _TASKDIALOG_BUTTON* pSrcButtons, _TASKDIALOG_BUTTON** pClone, int nButtons)
    {
        _TASKDIALOG_BUTTON* textSlot;
        int index;
        _TASKDIALOG_BUTTON* clone;
        uint old = (uint)(*(int*)((long)pClone + 0x0L));
        if (old != 0u)
        {
            // The old array is freed using the new count, so both arrays are taken to have
            // nButtons entries.
            FreeButtons(self, (_TASKDIALOG_BUTTON*)old, (uint)nButtons);
            *(int*)((long)pClone + 0x0L) = 0;
        }
        // Allocates nButtons*8 bytes under the same overflow cap as InsertButton; with nButtons of
        // 0 an empty array is still allocated and stored.
        clone = (_TASKDIALOG_BUTTON*)NewArray((uint)(((uint)nButtons <= 536870911u) ? (nButtons << 3) : (-1)));
        index = 0;
        if (0 < nButtons)
        {
            textSlot = (_TASKDIALOG_BUTTON*)((long)clone + 0x4L);
            long sourceOffset = (long)pSrcButtons - (long)clone;
            do
            {
                *(int*)((long)textSlot - 0x4L) = *(int*)((int)(index * 0x8) + (long)pSrcButtons + 0x0L);
                *(int*)((long)textSlot + 0x0L) = 0;
                CloneString(self, (char*)(*(int*)(sourceOffset + (long)textSlot + 0x0L)), (char**)textSlot);
                index += 0x1;
                textSlot = (_TASKDIALOG_BUTTON*)((long)textSlot + 0x8L);
            } while (index < nButtons);
        }
        *(int*)((long)pClone + 0x0L) = (int)clone;
        return 1;
    }

    /// <summary>
    /// Appends one managed TaskDialogButton per native record to buttons, copying the id and, when
    /// present, the text; a null array adds nothing and still returns 1.
    /// </summary>
    internal static int ReadButtons(AdImpTaskDialog* self, _TASKDIALOG_BUTTON* pButtons, uint nButtons, TaskDialogButtonCollection buttons)
    {
        if (pButtons == null)
        {
            return 1;
        }
        if (0u < nButtons)
        {
            _TASKDIALOG_BUTTON* textSlot = (_TASKDIALOG_BUTTON*)((long)pButtons + 0x4L);
            uint remaining = nButtons;
            do
            {
                uint text = (uint)(*(int*)((long)textSlot + 0x0L));
                TaskDialogButton item = default(TaskDialogButton);
                item.ButtonId = *(int*)((long)textSlot - 0x4L);
                // A null text pointer leaves ButtonText at its default instead of building a
                // string.
                if (text != 0u)
                {
                    item.ButtonText = new string((char*)text);
                }
                buttons.Add(item);
                textSlot = (_TASKDIALOG_BUTTON*)((long)textSlot + 0x8L);
                remaining -= 1u;
            } while (remaining > 0u);
        }
        return 1;
    }

    /// <summary>
    /// Translates one-bit flag values to other ids by a fixed table; for example 0x8 gives 2 and
    /// 0x20 gives 8. Any other value, including combined flags, is returned unchanged.
    /// </summary>
    internal static int MapCommonButton(AdImpTaskDialog* self, int id)
    {
        int result;
        switch (id)
        {
            case 0x1:
                result = 1;
                break;
            case 0x2:
                result = 6;
                break;
            case 0x4:
                result = 7;
                break;
            case 0x8:
                result = 2;
                break;
            case 0x10:
                result = 4;
                break;
            case 0x20:
                result = 8;
                break;
            default:
                result = id;
                break;
        }
        return result;
    }

    /// <summary>
    /// Uses the native window at offset 4 when one is set; otherwise it falls back to the managed
    /// ActiveTaskDialog held by the GCHandle at offset 8.
    /// </summary>
    internal static bool SetContentText(AdImpActiveTaskDialog* self, char* content)
    {
        uint window = (uint)(*(int*)((long)self + 0x4L));
        if (window != 0u)
        {
            // The string pointer is passed as the message's lParam, and a nonzero reply counts as
            // success.
            return SendMessageW((WindowHandleNative*)(void*)window, 0x46cu, 0u, (int)content) != 0;
        }
        ActiveTaskDialog activeTaskDialog = (ActiveTaskDialog)((GCHandle)new IntPtr(*(int*)((long)self + 0x8L))).Target;
        return activeTaskDialog.SetContentText(new string(content));
    }

    internal static bool SetMainInstruction(AdImpActiveTaskDialog* self, char* mainInstruction)
    {
        uint window = (uint)(*(int*)((long)self + 0x4L));
        if (window != 0u)
        {
            // This uses the same message as SetContentText. Only the wParam differs, and it
            // selects which element of the dialog is updated.
            return SendMessageW((WindowHandleNative*)(void*)window, 0x46cu, 0x3u, (int)mainInstruction) != 0;
        }
        ActiveTaskDialog activeTaskDialog = (ActiveTaskDialog)((GCHandle)new IntPtr(*(int*)((long)self + 0x8L))).Target;
        return activeTaskDialog.SetMainInstruction(new string(mainInstruction));
    }

    /// <summary>
    /// Looks up the settings entry by id and overwrites its Title; a missing id returns false and
    /// changes nothing.
    /// </summary>
    internal static bool SetSettingTitle(AdImpHideableDialogSettingsDictionary* self, char* pszId, char* pszValue)
    {
        bool result;
        HideableDialogSettings hideableDialogSettings = null;
        Dictionary<string, HideableDialogSettings> dictionary = (Dictionary<string, HideableDialogSettings>)((GCHandle)new IntPtr(*(int*)((long)self + 0x0L))).Target;
        if (!dictionary.TryGetValue(new string(pszId), out hideableDialogSettings))
        {
            result = false;
        }
        else
        {
            hideableDialogSettings.Title = new string(pszValue);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as SetSettingTitle, but it sets Category.
    /// </summary>
    internal static bool SetSettingCategory(AdImpHideableDialogSettingsDictionary* self, char* pszId, char* pszValue)
    {
        bool result;
        HideableDialogSettings hideableDialogSettings = null;
        Dictionary<string, HideableDialogSettings> dictionary = (Dictionary<string, HideableDialogSettings>)((GCHandle)new IntPtr(*(int*)((long)self + 0x0L))).Target;
        if (!dictionary.TryGetValue(new string(pszId), out hideableDialogSettings))
        {
            result = false;
        }
        else
        {
            hideableDialogSettings.Category = new string(pszValue);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as SetSettingTitle, but it sets Application.
    /// </summary>
    internal static bool SetSettingApplication(AdImpHideableDialogSettingsDictionary* self, char* pszId, char* pszValue)
    {
        bool result;
        HideableDialogSettings hideableDialogSettings = null;
        Dictionary<string, HideableDialogSettings> dictionary = (Dictionary<string, HideableDialogSettings>)((GCHandle)new IntPtr(*(int*)((long)self + 0x0L))).Target;
        if (!dictionary.TryGetValue(new string(pszId), out hideableDialogSettings))
        {
            result = false;
        }
        else
        {
            hideableDialogSettings.Application = new string(pszValue);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Same lookup as SetSettingTitle, but it sets Preview.
    /// </summary>
    internal static bool SetSettingPreview(AdImpHideableDialogSettingsDictionary* self, char* pszId, char* pszValue)
    {
        bool result;
        HideableDialogSettings hideableDialogSettings = null;
        Dictionary<string, HideableDialogSettings> dictionary = (Dictionary<string, HideableDialogSettings>)((GCHandle)new IntPtr(*(int*)((long)self + 0x0L))).Target;
        if (!dictionary.TryGetValue(new string(pszId), out hideableDialogSettings))
        {
            result = false;
        }
        else
        {
            hideableDialogSettings.Preview = new string(pszValue);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Creates and adds a settings entry only when the id is non-empty; empty or null optional
    /// fields are skipped and keep the new object's defaults.
    /// </summary>
    internal static bool AddHideableDialogSettings(AdImpHideableDialogSettingsDictionary* self, char* pszId, char* pszTitle, char* pszCategory, char* pszAppName, char* pszPreview)
    {
        bool result;
        if (pszId != null && *(ushort*)pszId != 0)
        {
            HideableDialogSettings hideableDialogSettings = new HideableDialogSettings();
            hideableDialogSettings.Id = new string(pszId);
            if (pszTitle != null && *(ushort*)pszTitle != 0)
            {
                hideableDialogSettings.Title = new string(pszTitle);
            }
            if (pszCategory != null && *(ushort*)pszCategory != 0)
            {
                hideableDialogSettings.Category = new string(pszCategory);
            }
            if (pszAppName != null && *(ushort*)pszAppName != 0)
            {
                hideableDialogSettings.Application = new string(pszAppName);
            }
            if (pszPreview != null && *(ushort*)pszPreview != 0)
            {
                hideableDialogSettings.Preview = new string(pszPreview);
            }
            IntPtr intPtr;
            // The GCHandle at offset 0 is the one that GetHideableDialogSettingsDictionary points
            // at TaskDialog.HideableDialogSettingsDictionary.
            intPtr = new IntPtr(*(int*)((long)self + 0x0L));
            HideableDialogSettingsDictionary hideableDialogSettingsDictionary = (HideableDialogSettingsDictionary)((GCHandle)intPtr).Target;
            hideableDialogSettingsDictionary.Add(hideableDialogSettings);
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Maps each of four icon values to a small integer packed into a pointer, the form LoadIconW
    /// takes for an integer resource name; any other value gives null.
    /// </summary>
    internal static char* GetIcon(TaskDialogIcon val)
    {
        char* result;
        if (val == TaskDialogIcon.Information)
        {
            result = (char*)0xfffd;
        }
        else
        {
            if (val == TaskDialogIcon.Warning)
            {
                result = (char*)0xffff;
            }
            else
            {
                if (val == TaskDialogIcon.Error)
                {
                    result = (char*)0xfffe;
                }
                else
                {
                    result = ((val == TaskDialogIcon.Shield) ? ((char*)0xfffc) : null);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns null when the icon can't be loaded; otherwise the handle is wrapped with
    /// Icon.FromHandle.
    /// </summary>
    internal static Icon GetIconFromResource(char* val, HINSTANCE__* hInstance)
    {
        HICON__* ptr = LoadIconW(hInstance, val);
        if (ptr == null)
        {
            return null;
        }
        return Icon.FromHandle((IntPtr)(void*)ptr);
    }

    /// <summary>
    /// obj carries the native dialog pointer as a boxed int; a zero value makes the callback return
    /// false without dispatching.
    /// </summary>
    internal static bool TaskDialogCallbackXp(ActiveTaskDialog dlg, TaskDialogCallbackArgs args, object obj)
    {
        AdImpTaskDialog* calleeDlg = (AdImpTaskDialog*)(int)obj;
        if (calleeDlg == null)
        {
            return false;
        }
        return HandleTaskDialogCallback(calleeDlg, dlg, args);
    }

    /// <summary>
    /// lpRefData holds the native dialog pointer; when it is zero a fixed error code is returned
    /// instead of calling the handler.
    /// </summary>
    internal static int TaskDialogCallbackVista(WindowHandleNative* hwnd, uint msg, uint wParam, int lParam, int lpRefData)
    {
        int result;
        if (lpRefData == 0)
        {
            result = unchecked((int)0x80004003u);
        }
        else
        {
            result = HandleTaskDialogCallback((AdImpTaskDialog*)lpRefData, hwnd, msg, wParam, lParam) ? 1 : 0;
        }
        return result;
    }

    /// <summary>
    /// Frees the GCHandle in the first field and zeroes it, so the slot reads as empty afterwards.
    /// </summary>
    [DebuggerStepThrough]
    internal static void FreeHandleSlot(ActiveDialogHandle* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((long)self + 0x0L));
        handle.Free();
        *(int*)((long)self + 0x0L) = 0;
        return;
    }

    /// <summary>
    /// The handle lives at offset 4, after the wide-string pointer at offset 0 that GetWcharPointer
    /// returns.
    /// </summary>
    internal static void FreeWcharHandle(StringToWchar* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)((long)self + 0x4L));
        handle.Free();
        *(int*)((long)self + 0x4L) = 0;
        return;
    }

    internal static char* GetWcharPointer(StringToWchar* self)
    {
        return (char*)(*(int*)((long)self + 0x0L));
    }

    internal static string WcharToString(char* value)
    {
        return new string(value);
    }

    /// <summary>
    /// Orders keys by their first unsigned field, then by the second; (1,5) sorts before (2,0), and
    /// equal keys such as (2,3) and (2,3) return false both ways.
    /// </summary>
    internal static bool CompareTipKeys(TIP_KEY_COMP* self, TIP_MAP_KEY* key1, TIP_MAP_KEY* key2)
    {
        bool result;
        uint first1 = (uint)(*(int*)((long)key1 + 0x0L));
        uint first2 = (uint)(*(int*)((long)key2 + 0x0L));
        if (first1 != first2)
        {
            result = (first1 < first2);
            return result;
        }
        result = (((uint)(*(int*)((long)key1 + 0x4L)) < (uint)(*(int*)((long)key2 + 0x4L))) ? true : false);
        return result;
    }

    /// <summary>
    /// The map value starts 8 bytes into the entry, and its buffer is at 0x10 within the value, the
    /// same buffer ReleaseTipValue clears.
    /// </summary>
    internal static void ReleaseTipEntry(std.NativeStringHolder* self)
    {
        TIP_MAP_VALUE* value = (TIP_MAP_VALUE*)((long)self + 0x8L);
        ClearBuffer((LockedBuffer*)((long)value + 0x10L));
        return;
    }

    internal static void ReleaseTipValue(TIP_MAP_VALUE* self)
    {
        ClearBuffer((LockedBuffer*)((long)self + 0x10L));
        return;
    }

    /// <summary>
    /// Ignores pContentProvider and returns self.
    /// </summary>
    internal static AdToolTipContentProvider* PassThroughProvider(AdToolTipContentProvider* self, AdToolTipContentProvider* pContentProvider)
    {
        return self;
    }

    /// <summary>
    /// The GCHandle at offset 0x18 holds the managed ToolTip; a null Target means none has been
    /// created yet, and every method here checks that first.
    /// </summary>
    internal static void CloseToolTip(AdImpToolTip* self, bool bImmediately)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Close(bImmediately);
        }
        return;
    }

    internal static int PlayVideoClip(AdImpToolTip* self)
    {
        bool played = false;
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            played = ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).PlayVideoToolClip();
        }
        return played ? 1 : 0;
    }

    /// <summary>
    /// Creates the tooltip on first use; hParentWnd and dwStyle are not used, and the result is
    /// always 1.
    /// </summary>
    internal static int EnsureToolTipCreated(AdImpToolTip* self, WindowHandleNative* hParentWnd, uint dwStyle)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target == null)
        {
            CreateToolTip(self);
        }
        return 1;
    }

    /// <summary>
    /// Makes sure a timer exists, then starts the TimerMgr held at offset 0x48 with the data
    /// context and rectangle.
    /// </summary>
    internal static void StartToolTipTimer(AdImpToolTip* self, object dataContext, tagRECT* pRect)
    {
        EnsureToolTipTimer(self);
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x48L))).Target != null)
        {
            ((TimerMgr)((GCHandle)new IntPtr(*(int*)((long)self + 0x48L))).Target).Start(dataContext, pRect);
        }
        return;
    }

    /// <summary>
    /// Returns the raw flag word stored at offset 0x38.
    /// </summary>
    internal static int GetToolTipFlags(AdImpToolTip* self)
    {
        return *(int*)((long)self + 0x38L);
    }

    /// <summary>
    /// Does nothing unless the tooltip already exists; it closes it at once, swaps the content and
    /// shows it again.
    /// </summary>
    internal static void UpdateTipText(AdImpToolTip* self, char* strContent)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Close(true);
            SetToolTipContent(self, strContent);
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Show();
        }
        return;
    }

    /// <summary>
    /// Any nonzero bImmediately closes the tooltip without delay.
    /// </summary>
    internal static void HideToolTip(AdImpToolTip* self, int bImmediately)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Close((0 != bImmediately) ? true : false);
        }
        return;
    }

    /// <summary>
    /// Returns 0 when no tooltip exists, otherwise 1 or 0 from IsOpen.
    /// </summary>
    internal static int IsToolTipOpen(AdImpToolTip* self)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            return (((System.Windows.Controls.ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).IsOpen ? 1 : 0);
        }
        return 0;
    }

    /// <summary>
    /// Creates the tooltip if needed; the second check covers CreateToolTip leaving the handle
    /// empty.
    /// </summary>
    internal static void ShowToolTipAt(AdImpToolTip* self, int x, int y)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target == null)
        {
            CreateToolTip(self);
        }
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Show(x, y);
        }
        return;
    }

    /// <summary>
    /// Unlike UpdateTipText, this creates the tooltip when it is missing before setting the
    /// content.
    /// </summary>
    internal static void ShowToolTipText(AdImpToolTip* self, char* strContent)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target == null)
        {
            CreateToolTip(self);
        }
        SetToolTipContent(self, strContent);
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Show();
        }
        return;
    }

    internal static void ShowToolTipTextAt(AdImpToolTip* self, int x, int y, char* strContent)
    {
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target == null)
        {
            CreateToolTip(self);
        }
        SetToolTipContent(self, strContent);
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).Show(x, y);
        }
        return;
    }

    /// <summary>
    /// Sets MaxWidth and returns the previous value truncated to int, so 300.7 gives 300; with no
    /// tooltip it returns 0 and stores nothing.
    /// </summary>
    internal static int SetToolTipMaxWidth(AdImpToolTip* self, int iWidth)
    {
        double previousWidth;
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            previousWidth = ((FrameworkElement)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).MaxWidth;
            ((FrameworkElement)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).MaxWidth = (double)iWidth;
            return (int)previousWidth;
        }
        return 0;
    }

    internal static int GetToolTipMaxWidth(AdImpToolTip* self)
    {
        double maxWidth;
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            maxWidth = ((FrameworkElement)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).MaxWidth;
            return (int)maxWidth;
        }
        return 0;
    }

    /// <summary>
    /// Reads the int flag at offset 0x40 that SetAlwaysTip writes.
    /// </summary>
    internal static int GetAlwaysTip(AdImpToolTip* self)
    {
        return *(int*)((long)self + 0x40L);
    }

    internal static void SetAlwaysTip(AdImpToolTip* self, int bAlwaysTip)
    {
        *(int*)((long)self + 0x40L) = bAlwaysTip;
        return;
    }

    /// <summary>
    /// Each colour keeps red in the low byte, green in the next and blue in the third, with alpha
    /// forced to 255; 0x00FF8000 gives R=0x00, G=0x80, B=0xFF.
    /// </summary>
    internal static void SetBackgroundColors(AdImpToolTip* self, uint clrStart, uint clrEnd)
    {
        Color startColor;
        Color endColor;
        if (((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target != null)
        {
            startColor = default(Color);
            startColor.A = 255;
            startColor.R = (byte)clrStart;
            startColor.G = (byte)(clrStart >> 8);
            startColor.B = (byte)(clrStart >> 16);
            endColor = default(Color);
            endColor.A = 255;
            endColor.R = (byte)clrEnd;
            endColor.G = (byte)(clrEnd >> 8);
            endColor.B = (byte)(clrEnd >> 16);
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).BackgroundStartColor = startColor;
            ((ToolTip)((GCHandle)new IntPtr(*(int*)((long)self + 0x18L))).Target).BackgroundEndColor = endColor;
        }
        return;
    }

}
