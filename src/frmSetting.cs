/*
 * Builds a settings dialog with five labelled text boxes, one per registry value name, prefilled
 * from the current user's DatabaseManagement key. Saving writes each trimmed text back under the
 * same name and closes the dialog. msNames, msLabels and txtValues are matched by index, so a new
 * setting needs an entry in all three.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDA;

namespace frmMain
{
    /// <summary>
    /// 접속 설정: 입력한 값을 레지스트리 "DatabaseManagement" 에 저장한다.
    /// </summary>
    public class frmSetting : Form
    {
        static readonly string[] msNames = { "ip", "id", "pwd", "lib", "defaultLibraries" };
        static readonly string[] msLabels = { "DB IP 주소", "사용자 ID", "비밀번호", "라이브러리", "기본 라이브러리 목록" };
        readonly TextBox[] txtValues = new TextBox[5];

        public frmSetting()
        {
            Text = "환경설정";
            ClientSize = new Size(370, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            for (int i = 0; i < msNames.Length; i++)
            {
                Controls.Add(new Label { Text = msLabels[i], Location = new Point(12, 15 + i * 30), AutoSize = true });
                // Each row sits 30 pixels below the previous one.
                txtValues[i] = new TextBox { Location = new Point(150, 12 + i * 30), Width = 205, Text = COMMON.RegistryInfo.ReadRegistry("DatabaseManagement", msNames[i]) };
                Controls.Add(txtValues[i]);
            }
            // Index 2 is "pwd", so only the password box masks its text.
            txtValues[2].UseSystemPasswordChar = true;

            Button btnSave = new Button { Text = "저장", Location = new Point(280, 165) };
            btnSave.Click += btnSave_Click;
            Controls.Add(btnSave);
            AcceptButton = btnSave;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < msNames.Length; i++)
                COMMON.RegistryInfo.WriteRegistry("DatabaseManagement", msNames[i], txtValues[i].Text.Trim());
            // Close runs only after every value is written. An exception from WriteRegistry leaves
            // the dialog open.
            Close();
        }
    }
}
