namespace JALVANO.AESOP4Robot
{
    using System.Runtime.InteropServices;

    using JALVANO.AESOP4Robot.Resources.Dialogs;

    /// <summary>
    /// Makes the wizard of a formula code: the code the picker gives, which is also the formula
    /// name without its "ROS_" prefix (e.g. "GET_BAR_EFFORT").
    /// </summary>
    [ComVisible(false)]
    public class WizardsFactory
    {
        public static IWizard CreateWizard(string code)
        {
            switch (code)
            {
                case "GET_BAR_EFFORT":
                    return new ROS_GET_BAR_EFFORT();
                case "GET_BAR_STRESS":
                    return new ROS_GET_BAR_STRESS();
                default:
                    return null;
            }
        }
    }
}
