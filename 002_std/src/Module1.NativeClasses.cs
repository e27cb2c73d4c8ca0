internal static partial class Module1
{
    /// <summary>
    /// Reads the GCHandle stored as a 4-byte value at offset 24 of the native tooltip. When that
    /// handle has a managed ToolTip target, both gradient colors are written to the two outputs.
    /// With no target, neither output is written, so callers keep whatever values they passed in.
    /// </summary>
    internal static unsafe void GetBackgroundColors(AdImpToolTip* c, uint* clrStart, uint* clrEnd)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        if (handle.Target == null)
        {
            return;
        }
        else
        {
            Autodesk.Internal.Windows.ToolTip toolTipObject = (Autodesk.Internal.Windows.ToolTip)handle.Target;
            // Each color is packed with red in bits 0–7, green in bits 8–15 and blue in bits
            // 16–23, and alpha is dropped. For example, R=0x11, G=0x22 and B=0x33 gives
            // 0x00332211.
            System.Windows.Media.Color color = toolTipObject.BackgroundStartColor;
            *clrStart = color.R | (((uint)color.G | ((uint)color.B << 8)) << 8);
            System.Windows.Media.Color color1 = toolTipObject.BackgroundEndColor;
            *clrEnd = color1.R | (((uint)color1.G | ((uint)color1.B << 8)) << 8);
            return;
        }
    }
    /// <summary>
    /// Passes the fade-in time to the managed ToolTip. Nothing is stored when no ToolTip exists
    /// yet, so a call made before the ToolTip is created has no effect.
    /// </summary>
    internal static unsafe void SetFadeInTime(AdImpToolTip* c, uint iTime)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        if (handle.Target == null)
        {
            return;
        }
        else
        {
            Autodesk.Internal.Windows.ToolTip toolTipObject = (Autodesk.Internal.Windows.ToolTip)handle.Target;
            toolTipObject.FadeInTime = (int)iTime;
            return;
        }
    }
    /// <summary>
    /// Passes the fade-out time to the managed ToolTip. As with SetFadeInTime, a call made before
    /// the ToolTip exists is dropped.
    /// </summary>
    internal static unsafe void SetFadeOutTime(AdImpToolTip* c, uint iTime)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        if (handle.Target == null)
        {
            return;
        }
        else
        {
            Autodesk.Internal.Windows.ToolTip toolTipObject = (Autodesk.Internal.Windows.ToolTip)handle.Target;
            toolTipObject.FadeoutTime = (int)iTime;
            return;
        }
    }
    internal static unsafe uint GetTimeoutOrDefault(AdImpToolTip* c)
    {
        // A stored timeout of 0 means "not set" and falls back to toolTipDelay. Any nonzero value at
        // offset 76 is returned as is.
        return (*(uint*)&((byte*)c)[76] == 0 ? toolTipDelay : *(uint*)&((byte*)c)[76]);
    }
    /// <summary>
    /// When the managed ToolTip exists, the flag goes straight to its IsHelpEnabled property.
    /// </summary>
    internal static unsafe void SetHelpEnabled(AdImpToolTip* c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        // With no ToolTip yet, a one-byte block is allocated and its address is written at offset
        // 80. The flag is then stored in that block, so the value is held in native memory.
        if (handle.Target == null)
        {
            *(int*)&((byte*)c)[80] = (int)@new(1);
            *(bool*)(*(int*)&((byte*)c)[80]) = value;
            return;
        }
        else
        {
            Autodesk.Internal.Windows.ToolTip toolTipObject = (Autodesk.Internal.Windows.ToolTip)handle.Target;
            toolTipObject.IsHelpEnabled = value;
            return;
        }
    }
    /// <summary>
    /// Returns 1 only when both GCHandles, the one at offset 24 and the one at offset 72, have
    /// targets; otherwise it returns 0. The handle at offset 72 is read only after the first check
    /// passes.
    /// </summary>
    internal static unsafe int IsInitialized(AdImpToolTip* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        if (handle.Target != null)
        {
            System.Runtime.InteropServices.GCHandle handle1 = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 72));
            if (handle1.Target != null)
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Only strContent affects the result. An empty buffer yields null rather than an empty managed
    /// string. Otherwise the characters up to the terminating null are copied into a new string.
    /// </summary>
    internal static unsafe object ToManagedString(AdImpToolTip* c, LockedBuffer* strContent, WindowHandleNative* hwnd)
    {
        return (!IsBufferEmpty(strContent) ? new string(GetBufferChars(strContent)) : null);
    }
    /// <summary>
    /// Shows content in the tooltip, first calling CreateToolTip if offset 24 has no target. If
    /// there is still no target after that call, nothing is shown and no error is raised.
    /// </summary>
    internal static unsafe void ShowContent(AdImpToolTip* c, object content)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        if (handle.Target == null)
        {
            CreateToolTip(c);
        }
        // The handle is read again because CreateToolTip may have just filled offset 24. The earlier copy
        // would still point at nothing.
        System.Runtime.InteropServices.GCHandle handle1 = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)c + 24));
        // Content is set to null before the new value is assigned, so passing the same object as
        // last time still changes the property. The same target object is used both as a
        // ContentControl and as the ToolTip that is shown.
        if (handle1.Target != null)
        {
            ((System.Windows.Controls.ContentControl)handle1.Target).Content = null;
            ((System.Windows.Controls.ContentControl)handle1.Target).Content = content;
            ((Autodesk.Internal.Windows.ToolTip)handle1.Target).Show();
        }
    }
    /// <summary>
    /// Fills iterator e from map c. Word 0 of e gets word 0 of c, and word 1 of e gets the node
    /// pointer held at offset 24 of c. Returns e so the call can be chained. Pointers here are read
    /// and written as 4-byte ints, so these layouts hold only where pointers are 4 bytes wide.
    /// </summary>
    internal static unsafe std.TipMap.iterator* CopyIterator(std.TipMap* c, std.TipMap.iterator* e)
    {
        *(int*)((byte*)e + 4) = *(int*)((byte*)c + 24);
        *(int*)e = *(int*)c;
        return e;
    }
    /// <summary>
    /// Frees the GCHandle whose value is the first word of c, then zeroes that word so the slot no
    /// longer holds the value of a freed handle. After this, SetToolTip and GetToolTip have no
    /// allocated handle to use through c.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeHandle(ToolTipHandle* c)
    {
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        gcHandle.Free();
        ((uint*)c)[0] = 0u;
        return;
    }
    /// <summary>
    /// Retargets the GCHandle already stored in c instead of allocating a new one, so the slot must
    /// already hold an allocated handle. Returns c.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe ToolTipHandle* SetToolTip(ToolTipHandle* c, Autodesk.Internal.Windows.ToolTip t)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        handle.Target = t;
        return c;
    }
    /// <summary>
    /// Returns the handle's current target, which is null if the target was never set or was set to
    /// null.
    /// </summary>
    internal static unsafe Autodesk.Internal.Windows.ToolTip GetToolTip(ToolTipHandle* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        return (Autodesk.Internal.Windows.ToolTip)handle.Target;
    }
    /// <summary>
    /// Works the same way as FreeHandle, but for the slot holding the timer manager's handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeTimerHandle(TimerHandle* c)
    {
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        gcHandle.Free();
        ((uint*)c)[0] = 0u;
        return;
    }
    /// <summary>
    /// Like SetToolTip, this replaces the target of the handle already stored in c and returns c.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe TimerHandle* SetTimerMgr(TimerHandle* c, TimerMgr t)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        handle.Target = t;
        return c;
    }
    /// <summary>
    /// Returns the timer manager held by the handle, or null when the handle has no target.
    /// </summary>
    internal static unsafe TimerMgr GetTimerMgr(TimerHandle* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        return (TimerMgr)handle.Target;
    }
    /// <summary>
    /// An iterator is two words: word 0 identifies the container and word 1 the node. If the left
    /// iterator has a zero word 0, or the two iterators come from different containers,
    /// _invalid_parameter_noinfo is called. Equality then depends only on the node words.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualIterator(std.TipMap.const_iterator* c, std.TipMap.const_iterator* _Right)
    {
        if (*(uint*)c == 0u || *(uint*)c != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((byte*)c + 4) == *(uint*)((byte*)_Right + 4);
    }
    /// <summary>
    /// Frees the entry's GCHandle and zeroes the slot, as FreeHandle does.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeEntryHandle(EntryHandle* c)
    {
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)c);
        gcHandle.Free();
        ((uint*)c)[0] = 0u;
        return;
    }
    /// <summary>
    /// The key starts at offset 0 of the holder (see GetKeyPointer), the value starts 8 bytes
    /// later, and the value's buffer is 16 bytes into the value. The buffer therefore sits at byte
    /// 24 of the holder. Only that buffer is cleared; the holder itself is not freed.
    /// </summary>
    internal static unsafe void ClearMapValue(std.NativeStringHolder* c)
    {
        TIP_MAP_VALUE* valuePtr = (TIP_MAP_VALUE*)&((byte*)c)[8];
        ClearBuffer((LockedBuffer*)&((byte*)valuePtr)[16]);
    }
    /// <summary>
    /// Frees the block whose address is the first word of c. The stored pointer in c is left
    /// unchanged.
    /// </summary>
    internal static unsafe void DeleteBuffer(std.BufferPointer* c)
    {
        delete(((void**)c)[0]);
    }
    /// <summary>
    /// The tree code uses this node layout: left child at 0, parent at 4, right child at 8, key at
    /// 12, value at 20, value buffer at 36, color byte at 65 and nil flag at 66.
    /// </summary>
    internal static unsafe sbyte* GetNodeColorPointer(std.TipMapValue._Node* _Pnode)
    {
        return (sbyte*)&((byte*)_Pnode)[65];
    }
    /// <summary>
    /// A nonzero byte at offset 66 marks a nil node; EraseTree stops when it reaches one.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilPointer(std.TipMapValue._Node* _Pnode)
    {
        return (sbyte*)&((byte*)_Pnode)[66];
    }
    internal static unsafe std.TipMapValue._Node** GetNodeLeftPointer(std.TipMapValue._Node* _Pnode)
    {
        return (std.TipMapValue._Node**)&((byte*)_Pnode)[0];
    }
    internal static unsafe std.TipMapValue._Node** GetNodeParentPointer(std.TipMapValue._Node* _Pnode)
    {
        return (std.TipMapValue._Node**)&((byte*)_Pnode)[4];
    }
    internal static unsafe std.TipMapValue._Node** GetNodeRightPointer(std.TipMapValue._Node* _Pnode)
    {
        return (std.TipMapValue._Node**)&((byte*)_Pnode)[8];
    }
    /// <summary>
    /// Frees every node below _Rootnode without rebalancing. It recurses into the right subtree,
    /// then walks the left links in a loop, so recursion depth grows only with right subtrees. Each
    /// node's left link is read before the node is deleted, and its value buffer is cleared first.
    /// Passing a nil node does nothing.
    /// </summary>
    internal static unsafe void EraseTree(std.TipMap* c, std.TipMapValue._Node* _Rootnode)
    {
        std.TipMapValue._Node* nodePtr = _Rootnode;
        // Example: for a root R with only a left child L, the call on R's nil right child returns
        // at once. R is then cleared and freed, L is handled the same way, and the loop ends at
        // L's nil left link.
        if (*(sbyte*)&((byte*)_Rootnode)[66] == 0)
        {
            do
            {
                EraseTree(c, *(std.TipMapValue._Node**)((byte*)nodePtr + 8));
                nodePtr = *(std.TipMapValue._Node**)nodePtr;
                TIP_MAP_KEY* keyPtr = (TIP_MAP_KEY*)&((byte*)_Rootnode)[12];
                TIP_MAP_VALUE* valuePtr = (TIP_MAP_VALUE*)&((byte*)keyPtr)[8];
                ClearBuffer((LockedBuffer*)&((byte*)valuePtr)[16]);
                delete(_Rootnode);
                _Rootnode = nodePtr;
            } while (*(sbyte*)&((byte*)nodePtr)[66] == 0);
        }
    }
    /// <summary>
    /// Returns the address of the parent slot of the node held at offset 24 of c; by the layout
    /// above, that slot is at +4. The address is formed by adding to a uint, which relies on 4-byte
    /// pointers.
    /// </summary>
    internal static unsafe std.TipMapValue._Node** GetHeadPointer(std.TipMap* c)
    {
        return (std.TipMapValue._Node**)(*(uint*)&((byte*)c)[24] + 4);
    }
    /// <summary>
    /// The third argument is ignored; the node is freed as a single block.
    /// </summary>
    internal static unsafe void DeallocateNode(std.TipNodeAllocator* c, std.TipMapValue._Node* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    /// <summary>
    /// Clears the node's value buffer at offset 36 (value at 20, plus 16) but leaves the node
    /// itself allocated; DeallocateNode frees it.
    /// </summary>
    internal static unsafe void DestroyNodeValue(std.TipNodeAllocator* c, std.TipMapValue._Node* _Ptr)
    {
        TIP_MAP_KEY* keyPtr = (TIP_MAP_KEY*)&((byte*)_Ptr)[12];
        TIP_MAP_VALUE* valuePtr = (TIP_MAP_VALUE*)&((byte*)keyPtr)[8];
        ClearBuffer((LockedBuffer*)&((byte*)valuePtr)[16]);
    }
    /// <summary>
    /// The key begins at offset 0 of the holder, so the same address is returned, reinterpreted as
    /// a key pointer.
    /// </summary>
    internal static unsafe TIP_MAP_KEY* GetKeyPointer(std.NativeStringHolder* _Val)
    {
        return (TIP_MAP_KEY*)_Val;
    }
    /// <summary>
    /// The switch tests the whole value of btn, not the current bit. A single-bit value such as 4
    /// takes case 4 and yields 4. A value with two set bits, such as 3, reaches default at its
    /// first set bit and is returned unchanged. A value of 0 gives 0.
    /// </summary>
    internal static int ConvertButtons(Autodesk.UICore.AdMessageBox.StandardButton btn)
    {
        int result = 0;
        int bit = 0;
        do
        {
            if (((1 << bit) & (int)btn) != 0)
            {
                switch ((int)btn)
                {
                    case 1:
                        result = result | 1;
                        break;
                    case 2:
                        result = result | 2;
                        break;
                    case 4:
                        result = result | 4;
                        break;
                    case 8:
                        result = result | 8;
                        break;
                    case 16:
                        result = result | 16;
                        break;
                    case 32:
                        result = result | 32;
                        break;
                    default:
                        return (int)btn;
                }
            }
            bit = bit + 1;
        } while (bit < 32);
        return result;
    }
    /// <summary>
    /// This version switches on the bit mask, so bits 0–5 are copied into result one at a time. The
    /// first set bit from bit 6 upward returns btn whole. For example, 0x21 gives 33 through cases
    /// 1 and 32, while 0x41 returns 65 when it reaches bit 6.
    /// </summary>
    internal static int ConvertButtons(int btn)
    {
        int result = 0;
        int bit = 0;
        do
        {
            int mask = 1 << bit;
            if ((mask & btn) != 0)
            {
                switch (mask)
                {
                    case 1:
                        result = result | 1;
                        break;
                    case 2:
                        result = result | 2;
                        break;
                    case 4:
                        result = result | 4;
                        break;
                    case 8:
                        result = result | 8;
                        break;
                    case 16:
                        result = result | 16;
                        break;
                    case 32:
                        result = result | 32;
                        break;
                    default:
                        return btn;
                }
            }
            bit = bit + 1;
        } while (bit < 32);
        return result;
    }
    /// <summary>
    /// With dest null, the function only measures: it returns the number of chars in src before its
    /// terminator, or 0 for a null src. Otherwise it copies into dest and returns the number of
    /// chars written, not counting the terminator.
    /// </summary>
    internal static unsafe uint CopyWideString(char* src, char* dest, uint count)
    {
        if (dest == null)
        {
            uint length;
            if (src != null)
            {
                char* end = src;
                while (*end != '\0')
                {
                    end = end + 1;
                }
                length = (uint)(end - src);
            }
            else
            {
                length = 0;
            }
            return length;
        }
        // Copying requires a non-null, non-empty src and a nonzero count. Otherwise dest is set to
        // an empty string and 0 is returned; dest[0] is written even when count is 0.
        if (src != null && *src != '\0' && count != 0u)
        {
            char* end = src;
            while (*end != '\0')
            {
                end = end + 1;
            }
            uint length = (uint)(end - src);
            // Example: for src "abcde" (length 5) and count 3, length becomes 2, "ab" is copied,
            // dest[2] is set to the terminator, and 2 is returned. With count 6, all 5 chars plus
            // the terminator fit and 5 is returned.
            if (count > 0u && count <= length)
            {
                length = count - 1u;
            }
            wcsncpy_s(dest, count, src, length);
            dest[length] = '\0';
            return length;
        }
        *dest = '\0';
        return 0;
    }
    /// <summary>
    /// Counts the set bits across all 32 positions. For example, 11 (binary 1011) gives 3, and -1
    /// gives 32 because the sign bit is counted too.
    /// </summary>
    internal static int CountSetBits(int bits)
    {
        int bit;
        int count = 0;
        for (bit = 0; bit < 32; bit = bit + 1)
        {
            if (((1 << bit) & bits) != 0)
            {
                count = count + 1;
            }
        }
        return count;
    }
    /// <summary>
    /// Allocates 8 bytes and constructs the message box in place. The flag becomes true only after
    /// construction returns, so the finally block frees the block only when ConstructMessageBoxImp
    /// throws, and the exception then propagates. A null allocation makes the method return null.
    /// </summary>
    internal static unsafe IMessageBox* CreateMessageBox(MessageBoxProvider* c)
    {
        AdMessageBoxImp* boxImp = (AdMessageBoxImp*)@new((uint)8);
        bool value = false;
        AdMessageBoxImp* imp;
        try
        {
            if (boxImp == null)
            {
                imp = null;
            }
            else
            {
                imp = ConstructMessageBoxImp(boxImp);
            }
            value = true;
        }
        finally
        {
            if (!value)
            {
                delete(boxImp);
            }
        }
        return (IMessageBox*)imp;
    }
    /// <summary>
    /// Word 1 of e gets the node pointer stored at offset 24 of list c, and word 0 gets c's first
    /// word, matching the two-word layout that IsEqualConstIterator compares.
    /// </summary>
    internal static unsafe std.NodeList.iterator* BeginIterator(std.NodeList* c, std.NodeList.iterator* e)
    {
        std.NodeListValue._Node* nodePtr = (std.NodeListValue._Node*)(*(int*)((byte*)c + 24));
        ClearIteratorAux((std._Iterator_base_aux*)e);
        *(int*)((byte*)e + 4) = (int)nodePtr;
        *(int*)e = *(int*)c;
        return e;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEmpty(std.NodeList* c)
    {
        // The element count is at offset 28, so the list is empty exactly when that count is zero.
        return *(uint*)((byte*)c + 28) == 0;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsEqualConstIterator(std.NodeList.const_iterator* c, std.NodeList.const_iterator* _Right)
    {
        // Performs the same container check as IsEqualIterator before the node words are compared.
        if (*(uint*)c == 0u || *(uint*)c != *(uint*)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(uint*)((byte*)c + 4) == *(uint*)((byte*)_Right + 4);
    }
    internal static unsafe AdHideableDialogSettingsDictionary* GetHideableDialogSettings()
    {
        return GetHideableDialogSettingsDictionary();
    }
    /// <summary>
    /// Copies the native string into the managed default title used by task dialogs. Always returns
    /// 1.
    /// </summary>
    internal static unsafe int SetDefaultWindowTitle(char* pszTitle)
    {
        Autodesk.Windows.TaskDialog.DefaultWindowTitle = new string(pszTitle);
        return (int)(1);
    }
    /// <summary>
    /// Calling LoadIconW with a null instance loads one of the system's predefined icons by name.
    /// If loading fails, the method returns 0 and the previous default icon is kept.
    /// </summary>
    internal static unsafe int SetDefaultWindowIconByName(char* lpIconName)
    {
        HICON__* icon = LoadIconW(null, lpIconName);
        if (icon == null)
        {
            return 0;
        }
        Autodesk.Windows.TaskDialog.DefaultWindowIcon = System.Drawing.Icon.FromHandle(new System.IntPtr(icon));
        return 1;
    }
    /// <summary>
    /// Works like the one-argument overload, except the icon is loaded from the resources of
    /// hInstance.
    /// </summary>
    internal static unsafe int SetDefaultWindowIconByName(char* lpIconName, HINSTANCE__* hInstance)
    {
        HICON__* icon = LoadIconW(hInstance, lpIconName);
        if (icon == null)
        {
            return (int)(0);
        }
        else
        {
            Autodesk.Windows.TaskDialog.DefaultWindowIcon = System.Drawing.Icon.FromHandle(new System.IntPtr(icon));
            return (int)(1);
        }
    }
    /// <summary>
    /// The handle is wrapped without a null check, and the method always returns 1.
    /// </summary>
    internal static unsafe int SetDefaultWindowIcon(HICON__* hIcon)
    {
        Autodesk.Windows.TaskDialog.DefaultWindowIcon = System.Drawing.Icon.FromHandle(new System.IntPtr(hIcon));
        return (int)(1);
    }
    /// <summary>
    /// Allocates the 324-byte implementation, constructs it in place, and stores its address in
    /// word 0 of c, which every task dialog setter below reads. The block is freed only if
    /// construction throws. A failed allocation leaves word 0 of c as 0.
    /// </summary>
    internal static unsafe AdTaskDialog* CreateTaskDialog(AdTaskDialog* c)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)@new(324);
        bool value = false;
        AdImpTaskDialog* dialog1;
        try
        {
            if (dialog == null)
            {
                dialog1 = null;
            }
            else
            {
                dialog1 = ConstructTaskDialogImp(dialog, c);
            }
            value = true;
        }
        finally
        {
            if (!value)
            {
                delete(dialog);
            }
        }
        ((uint*)c)[0] = (uint)dialog1;
        return c;
    }
    /// <summary>
    /// A zero word 0 means there is nothing to destroy, so a second call, or a call after a failed
    /// allocation, returns at once. Otherwise DestroyTaskDialogImp runs before the memory is freed,
    /// and word 0 is then zeroed.
    /// </summary>
    internal static unsafe void DestroyTaskDialog(AdTaskDialog* c)
    {
        AdImpTaskDialog* dialog;
        if (*(uint*)c == 0)
        {
            return;
        }
        else
        {
            dialog = (AdImpTaskDialog*)(*(int*)c);
            DestroyTaskDialogImp(dialog);
            delete(dialog);
            ((uint*)c)[0] = 0u;
            return;
        }
    }
    internal static unsafe int LoadXamlWithKeyValues(AdTaskDialog* c, char* pszXamlFile, char* pszDictKey, TASKDIALOG_KEYVALUE* pKeyValues, int nKeyValues)
    {
        return ImpLoadXamlWithKeyValues((AdImpTaskDialog*)(*(int*)c), pszXamlFile, pszDictKey, pKeyValues, nKeyValues);
    }
    /// <summary>
    /// Word 0 of c points to the 12-byte active dialog, which holds the native window at +4 and a
    /// GCHandle at +8. If a native window exists, message 1135 is sent with the button id as wParam
    /// and 1 or 0 as lParam. Otherwise the call goes to the managed dialog.
    /// </summary>
    internal static unsafe void EnableButton(AdActiveTaskDialog* c, int buttonId, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool enable)
    {
        AdImpActiveTaskDialog* dialog = *(AdImpActiveTaskDialog**)c;
        WindowHandleNative* hwnd = *(WindowHandleNative**)((byte*)dialog + 4);
        if (hwnd != null)
        {
            SendMessageW(hwnd, (uint)1135, (uint)buttonId, enable ? 1 : 0);
            return;
        }
        else
        {
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)dialog + 8));
            ((Autodesk.Windows.ActiveTaskDialog)handle.Target).EnableButton(buttonId, enable);
            return;
        }
    }
    /// <summary>
    /// Stores a copy of pszVal at offset 68 through CloneString. Every text setter here follows
    /// this pattern, with its own offset, and always returns 1. The offsets are: window title 24,
    /// main instruction 32, radio button text 36, expanded info 64, caption 68, footer 72, expanded
    /// text 76 and verification text 84.
    /// </summary>
    internal static unsafe int SetCaption(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[68]);
        return (int)(1);
    }
    internal static unsafe int SetVerificationText(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[84]);
        return (int)(1);
    }
    internal static unsafe int SetFooterText(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[72]);
        return (int)(1);
    }
    internal static unsafe int SetExpandedText(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[76]);
        return (int)(1);
    }
    /// <summary>
    /// Stores the cloned button array pointer at byte 56 and the button count in word 13, which is
    /// byte 52.
    /// </summary>
    internal static unsafe int SetButtons(AdTaskDialog* c, _TASKDIALOG_BUTTON* pButtons, int nButtons)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneButtons(dialog, pButtons, (_TASKDIALOG_BUTTON**)&((byte*)dialog)[56], nButtons);
        ((uint*)dialog)[13] = (uint)nButtons;
        return (int)(1);
    }
    /// <summary>
    /// The icon name pointer itself is stored in word 7 (byte 28), not a copy of the string, so the
    /// caller must keep the string valid while the dialog uses it. The instance in word 3 (byte 12)
    /// is shared with SetFooterIconByName and is replaced only when hInstance is non-null; a null
    /// argument keeps the instance set by an earlier call.
    /// </summary>
    internal static unsafe int SetIconByName(AdTaskDialog* c, char* val, HINSTANCE__* hInstance)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        ((uint*)dialog)[7] = (uint)val;
        if (hInstance != null)
        {
            ((uint*)dialog)[3] = (uint)hInstance;
        }
        return (int)(1);
    }
    /// <summary>
    /// Stores the footer icon name in word 20 (byte 80), under the same rules as SetIconByName,
    /// including the shared instance in word 3.
    /// </summary>
    internal static unsafe int SetFooterIconByName(AdTaskDialog* c, char* val, HINSTANCE__* hInstance)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        ((uint*)dialog)[20] = (uint)val;
        if (hInstance != null)
        {
            ((uint*)dialog)[3] = (uint)hInstance;
        }
        return (int)(1);
    }
    internal static unsafe int SetWindowTitle(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[24]);
        return (int)(1);
    }
    /// <summary>
    /// Passes the call to ImpShowAndGetResult, which fills the two output pointers.
    /// </summary>
    internal static unsafe int ShowAndGetResult(AdTaskDialog* c, WindowHandleNative* hParent, bool* bVerificationFlagChecked, int* nRadioButtonResult)
    {
        return ImpShowAndGetResult((AdImpTaskDialog*)(*(int*)c), hParent, bVerificationFlagChecked, nRadioButtonResult);
    }
    internal static unsafe char* GetResultText(AdTaskDialog* c)
    {
        return ImpGetResultText((AdImpTaskDialog*)(*(int*)c));
    }
    internal static unsafe int SetMainInstruction(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[32]);
        return (int)(1);
    }
    internal static unsafe int SetRadioButtonText(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[36]);
        return (int)(1);
    }
    internal static unsafe int SetExpandedInfo(AdTaskDialog* c, char* pszVal)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneString(dialog, pszVal, (char**)&((byte*)dialog)[64]);
        return (int)(1);
    }
    /// <summary>
    /// Works like SetButtons: the cloned radio button array pointer goes to byte 44 and the count
    /// to word 10 (byte 40).
    /// </summary>
    internal static unsafe int SetRadioButtons(AdTaskDialog* c, _TASKDIALOG_BUTTON* pButtons, int nButtons)
    {
        AdImpTaskDialog* dialog = (AdImpTaskDialog*)(*(int*)c);
        CloneButtons(dialog, pButtons, (_TASKDIALOG_BUTTON**)&((byte*)dialog)[44], nButtons);
        ((uint*)dialog)[10] = (uint)nButtons;
        return (int)(1);
    }
    /// <summary>
    /// Follows the same pattern as CreateTaskDialog, using a 12-byte block whose address is stored
    /// in word 0 of c.
    /// </summary>
    internal static unsafe AdActiveTaskDialog* CreateActiveTaskDialog(AdActiveTaskDialog* c)
    {
        AdImpActiveTaskDialog* dialog = (AdImpActiveTaskDialog*)@new(12);
        bool value = false;
        AdImpActiveTaskDialog* dialog1;
        try
        {
            if (dialog == null)
            {
                dialog1 = null;
            }
            else
            {
                dialog1 = ConstructActiveTaskDialogImp(dialog, c);
            }
            value = true;
        }
        finally
        {
            if (!value)
            {
                delete(dialog);
            }
        }
        ((uint*)c)[0] = (uint)dialog1;
        return c;
    }
    /// <summary>
    /// A zero word 0 makes this return at once. Otherwise the GCHandle at offset 8 is freed and
    /// zeroed before the block is deleted, and word 0 of c is then zeroed. Unlike
    /// DestroyTaskDialog, no destroy routine runs before the memory is freed.
    /// </summary>
    internal static unsafe void DestroyActiveTaskDialog(AdActiveTaskDialog* c)
    {
        AdImpActiveTaskDialog* dialog;
        ActiveDialogHandle* handlePtr;
        if (*(uint*)c == 0)
        {
            return;
        }
        else
        {
            dialog = (AdImpActiveTaskDialog*)(*(int*)c);
            handlePtr = (ActiveDialogHandle*)&((byte*)dialog)[8];
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)handlePtr);
            handle.Free();
            ((uint*)handlePtr)[0] = 0u;
            delete(dialog);
            ((uint*)c)[0] = 0u;
            return;
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasContent(AdActiveTaskDialog* c, char* content)
    {
        // Passes the call to SetContentText on the implementation and returns its result.
        return SetContentText((AdImpActiveTaskDialog*)(*(int*)c), content);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasMainInstruction(AdActiveTaskDialog* c, char* mainInstruction)
    {
        // Passes the call to SetMainInstruction on the active implementation and returns its
        // result.
        return SetMainInstruction((AdImpActiveTaskDialog*)(*(int*)c), mainInstruction);
    }
    internal static unsafe void ClickVerification(AdActiveTaskDialog* c, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool checkedState, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool setKeyboardFocusToCheckBox)
    {
        AdImpActiveTaskDialog* dialog = *(AdImpActiveTaskDialog**)c;
        WindowHandleNative* hwnd = *(WindowHandleNative**)((byte*)dialog + 4);
        // Sends the message to the native window when one exists, otherwise calls the managed
        // dialog, as in EnableButton.
        if (hwnd != null)
        {
            // Message 1137 is sent with the checked state as wParam and the focus flag as lParam.
            SendMessageW(hwnd, (uint)1137, (uint)(checkedState ? 1 : 0), setKeyboardFocusToCheckBox ? 1 : 0);
            return;
        }
        else
        {
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)((byte*)dialog + 8));
            ((Autodesk.Windows.ActiveTaskDialog)handle.Target).ClickVerification(checkedState, setKeyboardFocusToCheckBox);
            return;
        }
    }
    /// <summary>
    /// Allocates a 4-byte block holding a GCHandle whose target is null. The lookups below cast
    /// that target to a dictionary, so the target must be set before they run. The block's address
    /// is stored in word 0 of c.
    /// </summary>
    internal static unsafe AdHideableDialogSettingsDictionary* CreateHideableSettings(AdHideableDialogSettingsDictionary* c)
    {
        AdImpHideableDialogSettingsDictionary* dictionary = (AdImpHideableDialogSettingsDictionary*)@new(4);
        bool value = false;
        AdImpHideableDialogSettingsDictionary* dictionary1;
        try
        {
            if (dictionary == null)
            {
                dictionary1 = null;
            }
            else
            {
                System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
                ((uint*)dictionary)[0] = (uint)intPtr.ToPointer();
                dictionary1 = dictionary;
            }
            value = true;
        }
        finally
        {
            if (!value)
            {
                delete(dictionary);
            }
        }
        ((uint*)c)[0] = (uint)dictionary1;
        return c;
    }
    /// <summary>
    /// Looks the id up in the managed dictionary. A missing id returns 0, the same value as a saved
    /// result of 0.
    /// </summary>
    internal static unsafe int GetSavedResult(AdHideableDialogSettingsDictionary* c, char* pszId)
    {
        AdImpHideableDialogSettingsDictionary* dictionary;
        Autodesk.Internal.Windows.HideableDialogSettings settings = null;
        dictionary = (AdImpHideableDialogSettingsDictionary*)(*(int*)c);
        string str = new string(pszId);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)dictionary);
        int result;
        if (!((System.Collections.Generic.Dictionary<string, Autodesk.Internal.Windows.HideableDialogSettings>)handle.Target).TryGetValue(str, out settings))
        {
            result = 0;
        }
        else
        {
            result = settings.Result;
        }
        return result;
    }
    /// <summary>
    /// Updates only entries that already exist. An unknown id returns false and adds nothing, since
    /// RegisterHideableDialog is the method that adds entries.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetSavedResult(AdHideableDialogSettingsDictionary* c, char* pszId, int nResult)
    {
        byte resultByte1;
        AdImpHideableDialogSettingsDictionary* dictionary;
        Autodesk.Internal.Windows.HideableDialogSettings settings = null;
        dictionary = (AdImpHideableDialogSettingsDictionary*)(*(int*)c);
        string str = new string(pszId);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)dictionary);
        if (!((System.Collections.Generic.Dictionary<string, Autodesk.Internal.Windows.HideableDialogSettings>)handle.Target).TryGetValue(str, out settings))
        {
            resultByte1 = 0;
            return (bool)(resultByte1 != 0);
        }
        else
        {
            settings.Result = nResult;
            resultByte1 = 1;
            return (bool)(resultByte1 != 0);
        }
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StoreValue(AdHideableDialogSettingsDictionary* c, char* pszId, char* pszValue)
    {
        // Passes the call to SetSettingTitle and returns whether it succeeded.
        return SetSettingTitle((AdImpHideableDialogSettingsDictionary*)(*(int*)c), pszId, pszValue);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StoreFlag(AdHideableDialogSettingsDictionary* c, char* pszId, char* pszValue)
    {
        // Passes the call to SetSettingCategory and returns whether it succeeded.
        return SetSettingCategory((AdImpHideableDialogSettingsDictionary*)(*(int*)c), pszId, pszValue);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StoreOption(AdHideableDialogSettingsDictionary* c, char* pszId, char* pszValue)
    {
        // Passes the call to SetSettingApplication and returns whether it succeeded.
        return SetSettingApplication((AdImpHideableDialogSettingsDictionary*)(*(int*)c), pszId, pszValue);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StoreSetting(AdHideableDialogSettingsDictionary* c, char* pszId, char* pszValue)
    {
        // Passes the call to SetSettingPreview and returns whether it succeeded.
        return SetSettingPreview((AdImpHideableDialogSettingsDictionary*)(*(int*)c), pszId, pszValue);
    }
    /// <summary>
    /// Returns whether the managed dictionary has an entry for pszId; the native string is copied
    /// into a managed key first.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ContainsDialogId(AdHideableDialogSettingsDictionary* c, char* pszId)
    {
        AdImpHideableDialogSettingsDictionary* dictionary;
        dictionary = (AdImpHideableDialogSettingsDictionary*)(*(int*)c);
        string str = new string(pszId);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)dictionary);
        return ((System.Collections.Generic.Dictionary<string, Autodesk.Internal.Windows.HideableDialogSettings>)handle.Target).ContainsKey(str);
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool RegisterHideableDialog(AdHideableDialogSettingsDictionary* c, char* pszId, char* pszTitle, char* pszCategory, char* pszAppName, char* pszPreview)
    {
        // Passes all five strings to AddHideableDialogSettings and returns its result.
        return AddHideableDialogSettings((AdImpHideableDialogSettingsDictionary*)(*(int*)c), pszId, pszTitle, pszCategory, pszAppName, pszPreview);
    }
}
