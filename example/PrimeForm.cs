/*
 * Reads a whole number in a small Windows Forms window, asks for confirmation, and runs it against
 * a fixed list of twelve prime bases. It then reports the verdict, a square-root value and the
 * elapsed time. The constructor builds and wires the controls, and all checking happens in the
 * button's Click handler.
 */
using System;
using System.Diagnostics;
using System.Numerics;
using System.Windows.Forms;

namespace ZendeTo
{
    //CC の使い方の例 : 入力した数が素数かどうかを判定します
    public class PrimeForm : Form
    {
        static readonly int[] BASES = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37 };

        TextBox txtNum = new TextBox { Left = 20, Top = 20, Width = 240, TabIndex = 0 };
        Button btnCheck = new Button { Left = 20, Top = 55, Width = 240, Text = "Check", TabIndex = 1 };

        public PrimeForm()
        {
            Text = CC.MSG_TTL;
            ClientSize = new System.Drawing.Size(280, 95);
            // Manual makes the form open at its own Location instead of a default placement.
            StartPosition = FormStartPosition.Manual;
            // Lets the form-level KeyDown handler below see keys before the focused control does.
            KeyPreview = true;
            Controls.Add(txtNum);
            Controls.Add(btnCheck);
            KeyDown += (s, e) => CC.CtrlKeyDown(this, e);
            btnCheck.Click += BtnCheck_Click;
            CC.SetForm(this);
        }

        void BtnCheck_Click(object sender, EventArgs e)
        {
            if (!CC.IsDigit(txtNum.Text))
            {
                CC.ShowMsg("Enter a whole number (0-9 only).", CC.MSG_EXC);
                return;
            }
            if (CC.MsgCanceled("Check " + txtNum.Text + "?")) return;

            var watch = Stopwatch.StartNew();
            BigInteger num = BigInteger.Parse(txtNum.Text);

            //2 未満は素数ではない,底と等しければ素数
            bool isPrime = num >= 2;
            // Stops at the first base that returns false. A number equal to a base, such as 7,
            // ends the loop still true, and one below 2 starts false and skips every call.
            foreach (int b in BASES)
            {
                if (!isPrime || num == b) break;
                isPrime = CC.NotComposite(b, num);
            }
            watch.Stop();

            CC.ShowMsg(num + (isPrime ? " is prime." : " is not prime.") + CC.NL
                + "SQRT : " + CC.SQRT(num) + CC.NL
                + "Time : " + CC.ElapsedTime(watch.ElapsedMilliseconds), CC.MSG_INF);
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new PrimeForm());
        }
    }
}
