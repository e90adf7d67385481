/*
 * Static helpers for a Windows Forms prime-number program: message-box wrappers with a fixed
 * title, input checks, recursive control listing, Enter-key focus movement, form placement,
 * BigInteger arithmetic and elapsed-time text. The arithmetic chains together: NotComposite calls
 * Gcd first and then runs a single-base strong probable-prime round with ModPow. SQRT gives an
 * integer square root by Newton's method. Shared state is limited to constants and the mutable
 * static primeFile, which starts empty.
 */
using System;
using System.Windows.Forms;
using System.Numerics;
using System.Text.RegularExpressions;

namespace ZendeTo
{
    public class CC
    {
        public static string NL = Environment.NewLine;
        public const MessageBoxButtons BTN_OK = MessageBoxButtons.OK;
        public const MessageBoxButtons BTN_OKCANCEL = MessageBoxButtons.OKCancel;
        public const MessageBoxIcon ICON_ERR = MessageBoxIcon.Error;
        public const MessageBoxIcon ICON_EXC = MessageBoxIcon.Exclamation;
        public const MessageBoxIcon ICON_INF = MessageBoxIcon.Information;
        public const MessageBoxIcon ICON_QTN = MessageBoxIcon.Question;

        public const DialogResult RSLT_CANCEL = DialogResult.Cancel;
        public const DialogResult RSLT_OK = DialogResult.OK;

        public const string F020FILE_ID = "PRIME_FILE_ID";

        public static string primeFile = string.Empty;

        public const string MSG_ERR = "ERR";
        public const string MSG_EXC = "EXC";
        public const string MSG_INF = "INF";
        public const string MSG_TTL = "Prime Number";


        /// <summary>
        /// Only ASCII digits pass, so a sign, decimal point or empty string gives false; a null
        /// argument makes Regex.IsMatch throw.
        /// </summary>
        public static bool IsDigit(string vnum)
        {
            if (Regex.IsMatch(vnum, @"^[0-9]+$"))
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        //IsNumeric(Expression) 戻り値 ( Boolean型 )
        public static bool IsNumeric(Object Expression)
        {
            double retNum;

            return Double.TryParse(
                Convert.ToString(Expression),
                System.Globalization.NumberStyles.AllowLeadingSign
                | System.Globalization.NumberStyles.AllowDecimalPoint,
                System.Globalization.NumberFormatInfo.InvariantInfo,
                out retNum);
        }

        //Cancelのとき
        public static bool MsgCanceled(string vMsg)
        {
            if (MessageBox.Show(
                vMsg,
                MSG_TTL,
                CC.BTN_OKCANCEL,
                CC.ICON_QTN) == CC.RSLT_CANCEL ) return true; else return false; 

        }

        //Cancelのとき
        public static bool MsgCanceled(string vmsg, bool vDefCancel)
        {
            if (vDefCancel)
            {
                if (MessageBox.Show(
                vmsg,
                MSG_TTL,
                CC.BTN_OKCANCEL,
                CC.ICON_QTN,
                MessageBoxDefaultButton.Button2
                ) == CC.RSLT_CANCEL) return true; else return false;
            }
            else
            {
                if (MessageBox.Show(
                vmsg,
                MSG_TTL,
                CC.BTN_OKCANCEL,
                CC.ICON_QTN,
                MessageBoxDefaultButton.Button1
                ) == CC.RSLT_CANCEL) return true; else return false;
            }

        }

        //フォーム上の全ての子コントロールのインスタンス配列を返します
        public static Control[] GetAllControls(Control vtop)
        {
            // Depth-first pre-order: each child is added before its own descendants, and vtop
            // itself is never included.
            System.Collections.Generic.List<Control> lst =
                new System.Collections.Generic.List<Control>();

            foreach (Control ctrl in vtop.Controls)
            {
                lst.Add(ctrl);
                lst.AddRange(GetAllControls(ctrl));
            }

            return lst.ToArray();
        }

        //フォーム : _KeyDown ( Enter で次のコントロールへ )
        public static void CtrlKeyDown(Form vForm, KeyEventArgs e)
        {

            // Ctrl+Enter is left alone; Shift+Enter moves backward, but the exact Shift comparison
            // means Shift combined with Alt still moves forward.
            if (e.KeyCode == Keys.Enter && !e.Control)
            {
                bool isforward;

                if (e.Modifiers == Keys.Shift)
                    isforward = false;
                else
                    isforward = true;

                //次のコントロールへフォーカスを移し,警告音を消す
                e.SuppressKeyPress = true;
                // The remaining arguments select tab-stop controls only, include nested containers
                // and wrap from the last control to the first.
                vForm.SelectNextControl(
                    vForm.ActiveControl,
                    isforward, //Shiftで push:true へ変更
                    true,
                    true,
                    true
                    );

            }
        }

        //フォームを 横 中央　縦 1/3 ポジションにセットします
        public static  void SetForm(Form form)
        {
            // Uses the full primary-screen bounds, not the working area: a 1920x1080 screen and an
            // 800x600 form give Left 560 and Top 160.
            form.Left = (Screen.PrimaryScreen.Bounds.Width - form.Width) / 2;
            form.Top = (Screen.PrimaryScreen.Bounds.Height - form.Height) / 3;
        }

        //MessageBox にメッセージを表示する
        public static void ShowMsg(string vmsg, string vmode)
        {
            // Any mode other than MSG_EXC or MSG_ERR, including MSG_INF, shows the Information
            // icon.
            if (vmode == MSG_EXC)
                MessageBox.Show(vmsg, MSG_TTL,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

            else if (vmode == MSG_ERR)
                MessageBox.Show(vmsg, MSG_TTL,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

            else
                MessageBox.Show(vmsg, MSG_TTL,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

        }

        /// <summary>
        /// Euclid's algorithm: Gcd(12, 8) takes 12 % 8 = 4, then 8 % 4 = 0 and returns 4; n must be
        /// nonzero or the modulo throws.
        /// </summary>
        public static BigInteger Gcd(BigInteger m, BigInteger n)
        {
            BigInteger tmp;

            while (m % n != 0)
            {
                tmp = m;
                m = n;
                n = tmp % n;
            }

            return n;
        }


        public static BigInteger SQRT(BigInteger vnum)
        {
            BigInteger tmpnum = 0;
            BigInteger result = vnum;

            // Newton steps from vnum itself, so 10 goes 10, 5, 3, 3 and returns 3; 0 skips the
            // loop and returns 0.
            while (BigInteger.Abs(result - tmpnum) >= 1)
            {
                tmpnum = result;
                result = (tmpnum + (vnum / tmpnum)) / 2;
                // Near the root the floor steps can swing up again, as with 8: 4, 3, 2, then 3;
                // stopping at the smaller value keeps the result at the floor root 2.
                if (tmpnum > 0 && result > tmpnum)
                {
                    result = tmpnum;
                    break;
                }
            }

            return result;

        }


        //'ミラーラビンテスト( m/r法 )：素数ではない場合 False ( 積がオーバーフローしない場合 )
        //'M = 2 * R^ n + 1 として M の 平方数x^2=1 以外に 平方数x^2=-1 を持つかどうか
        //' x^2 = -1 : Mが素数 n回
        //' x^2 = 1  : Mは疑素数
        public static bool NotComposite(int vbase, BigInteger vtarget)
        {
            BigInteger x;
            uint i;
            BigInteger r;
            int s;

            //互いに素の判定！！【重要】
            if (Gcd(vtarget, vbase) != 1)
                return false;

            // Writes vtarget - 1 as r * 2^s with r odd; vtarget must exceed 1, since r = 0 would
            // never stop halving.
            r = vtarget - 1;
            s = 0;
            while (BigInteger.Remainder(r, 2) == 0)
            {
                r = BigInteger.Divide(r, 2);
                s = s + 1;
            }

            // For vtarget 13 and base 2: r = 3, s = 2, x = 8; the loop squares 8 to 64 mod 13 = 12
            // = vtarget - 1 and returns true.
            x = BigInteger.ModPow(vbase, r, vtarget);

            if (x == 1)
                return true;

            // Checks x at exponents r, 2r, ..., 2^(s-1)·r for -1 mod vtarget; reaching none means
            // vtarget is composite for this base.
            for (i = 1; i <= s; i++)
            {
                if (x == vtarget - 1)
                    return true;

                x =  BigInteger.ModPow(x, 2, vtarget);
            }

            return false;

        }


        /// <summary>
        /// Same steps as the int overload, for a base that needs a long.
        /// </summary>
        public static bool NotComposite(long vbase, BigInteger vtarget)
        {
            BigInteger x;
            uint i;
            BigInteger r;
            int s;

            //互いに素の判定！！【重要】
            if (Gcd(vtarget, vbase) != 1)
                return false;

            r = vtarget - 1;
            s = 0;
            while (BigInteger.Remainder(r, 2) == 0)
            {
                r = BigInteger.Divide(r, 2);
                s = s + 1;
            }

            x = BigInteger.ModPow(vbase, r, vtarget);

            if (x == 1)
                return true;

            for (i = 1; i <= s; i++)
            {
                if (x == vtarget - 1)
                    return true;

                x = BigInteger.ModPow(x, 2, vtarget);
            }

            return false;

        }


        public static string ElapsedTime(long vtime)
        {
            string str = string.Empty;
            // vtime is in milliseconds and whole seconds are truncated, so under 1000 gives "0 秒";
            // 3723456 gives 3723 seconds, 62 minutes, and "1 時間 2 分 3 秒".
            long seconds = vtime / 1000;

            if (seconds < 60)
            {
                str = seconds.ToString() + " 秒";
            }
            else
            {
                long minutes = seconds / 60;
                var sec = seconds % 60;

                if (minutes < 60)
                {

                    str = minutes.ToString() + " 分 " + sec.ToString() + " 秒";
                }
                else
                {
                    var h = (int)(minutes / 60);
                    var m = (int)(minutes % 60);
                    str = h.ToString() + " 時間 " + m.ToString() + " 分 " + sec.ToString() + " 秒";
                }

            }

            return str;

        }


    }
}
