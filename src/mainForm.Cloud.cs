using System;

namespace LannoVel
{
    public partial class mainForm
    {
        /// <summary>Cloud sign-in: the login dialog, then the title shows the signed-in user.</summary>
        private void cloudLoginMenuItem_Click(object sender, EventArgs e)
        {
            using (Cloud_LoginForm loginForm = new Cloud_LoginForm())
            {
                loginForm.ShowDialog(this);
            }
            setFormTitle();
        }

        /// <summary>The signed-in user's cloud labels (the window asks for a sign-in first when there is none).</summary>
        private void cloudUserMenuItem_Click(object sender, EventArgs e)
        {
            Cloud_LabelListForm labelListForm = new Cloud_LabelListForm(this);
            labelListForm.Show(this);
        }
    }
}
