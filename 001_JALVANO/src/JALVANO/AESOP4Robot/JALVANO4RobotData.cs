namespace JALVANO.AESOP4Robot
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// What the host tells the add-in: its language (0 until one is set), its paths, the licence
    /// information and protection state, and its main window.
    /// </summary>
    [ComVisible(false)]
    public class JALVANO4RobotData
    {
        public long Language = 0;

        public string InfoLicence = "";
        public string InfoUser = "";
        public string InfoUserNo = "";
        public string InfoKey = "";
        public string InfoVersion = "";
        public string InfoUsers = "";

        public string BinPath = "";
        public string LibPath = "";
        public string CfgPath = "";
        public string ResPath = "";
        public string HelpPath = "";
        public string DataPath = "";
        public string ProtPath = "";
        public string ROCHelpPath = "";
        public string JALVANOProtPath = "";

        public bool Prot = false;
        public bool ProtModule = false;
        public bool ProtAdmin = false;
        public bool ROSProt = false;
        public bool ProtTrial = false;
        public bool ProtEdu = false;
        public int ProtTrialDate = 0;

        public int MainWindow = 0;
    }
}
