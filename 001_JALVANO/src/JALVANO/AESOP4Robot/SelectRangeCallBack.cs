/*
 * Relays a range selection through late binding: SelectRange asks the JALVANO object to pick a
 * range and call back into this object, which passes the chosen address on to the stored target
 * method.
 */
namespace JALVANO.AESOP4Robot
{
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    // SelectRange 回调
    [Guid("7C4294FA-1957-4c6b-9FF7-D43F9DAED149")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class SelectRangeCallBack : ISelectRangeCallBack
    {
        private object Class;
        private string Method;

        public SelectRangeCallBack(object Class, string Method)
        {
            Set(Class, Method);
        }

        public void Set(object Class, string Method)
        {
            this.Class = Class;
            this.Method = Method;
        }

        public void SelectRange(string Caption, bool UseActiveCell)
        {
            object jalvano = JALVANO4Robot.JALVANO;
            // The callback name string must match OnSelectRangeComplette exactly, because it is
            // passed along with this object as the target to call back.
            jalvano.GetType().InvokeMember(
                "SelectRange", BindingFlags.InvokeMethod, null,
                jalvano,
                new object[] { Caption, "OnSelectRangeComplette", this, UseActiveCell });
        }

        public void OnSelectRangeComplette(string Address)
        {
            // Method must name a public method on Class that accepts the address string.
            Class.GetType().InvokeMember(Method, BindingFlags.InvokeMethod, null, Class, new object[] { Address });
        }
    }
}
