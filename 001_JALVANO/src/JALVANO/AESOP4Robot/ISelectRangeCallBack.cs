namespace JALVANO.AESOP4Robot
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The callback the host calls when the user has picked a range.
    /// </summary>
    [ComVisible(true)]
    [Guid("1B8C8E4D-3F0A-4C52-9C53-5E2B0A7D6F31")]
    public interface ISelectRangeCallBack
    {
        void Set(object Class, string Method);
        void SelectRange(string Caption, bool UseActiveCell);
        void OnSelectRangeComplette(string Address);
    }
}
