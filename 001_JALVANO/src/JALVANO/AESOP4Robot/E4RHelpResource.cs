namespace JALVANO.AESOP4Robot
{
    /// <summary>
    /// Context help topics of the add-in's help file.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class E4RHelpResource
    {
        public const uint HIDD_GENERAL_INFO_JALVANO_4_ROBOT = 0x20001;
        public const uint HIDD_JALVANO_4_ROBOT_FORM_RESULT_FORCE = 0x20002;
        public const uint HIDD_JALVANO_4_ROBOT_FORM_RESULT_STRESS = 0x20003;
    }
}
