using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorvaVex
{
    /// <summary>
    /// The page a finished recovery hands on to: the success text and a button that closes it.
    /// </summary>
    public class FormCongratulation : Form
    {
        private Label labelCongratulation = new Label();
        private Button buttonFinish = new Button();

        public FormCongratulation()
        {
            labelCongratulation.Name = "labelCongratulation";
            labelCongratulation.Text = ResourceStr.congratulation;
            labelCongratulation.TextAlign = ContentAlignment.MiddleCenter;
            labelCongratulation.Dock = DockStyle.Fill;
            buttonFinish.Name = "buttonFinish";
            buttonFinish.Text = ResourceStr.finish;
            buttonFinish.Dock = DockStyle.Bottom;
            buttonFinish.Click += buttonFinish_Click;
            Controls.Add(labelCongratulation);
            Controls.Add(buttonFinish);
            ClientSize = new Size(400, 160);
            StartPosition = FormStartPosition.CenterScreen;
            Text = string.Format(ResourceStr.Title, Common.updateInfo.ProductName.ToUpper());
        }

        /// <summary>
        /// However this page is closed, Close is the next page, so the program ends.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Common.NextPage = PageIndex.Close;
            base.OnFormClosed(e);
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
