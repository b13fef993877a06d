using System.Windows.Forms;

namespace LorvaVex
{
    /// <summary>
    /// Shows the recovery page, then whichever page Common.NextPage names when a page closes;
    /// PageIndex.Close ends the program.
    /// </summary>
    public class appContextDevice : ApplicationContext
    {
        public appContextDevice()
        {
            ShowPage(new ConnHeadsetandUpdater());
        }

        private void ShowPage(Form page)
        {
            page.FormClosed += Page_FormClosed;
            page.Show();
        }

        private void Page_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (Common.NextPage == PageIndex.FormCongratulation)
                ShowPage(new FormCongratulation());
            else
                ExitThread();
        }
    }
}
