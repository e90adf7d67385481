/*
 * xUnit tests that call CC's static helpers and compare the results with fixed expectations.
 * Message-box tests go through Answer, which starts a 50 ms UI timer before the blocking call. Its
 * tick fires inside the box's modal loop, records what was shown and closes the box with a chosen
 * button. The focus and placement tests show real forms and read the primary screen, so they need
 * a desktop session.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZendeTo
{
    public class CCTests
    {
        //次のメッセージボックスを Timer で探し,タイトル・既定のボタン・アイコンを控えてから button を押します
        static Tuple<string, string, Icon> Answer(string button, Action show)
        {
            // Written only by the tick handler, which runs on this thread while show() blocks, so
            // it is filled in by the time show returns.
            Tuple<string, string, Icon> seen = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // A tick that finds no modal form yet just waits for the next one.
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                // Stopped before clicking so the capture and click run once.
                timer.Stop();
                // GetField returns null if the box's type has no non-public icon_image field, and
                // the GetValue call would then throw.
                var icon = box.GetType().GetField("icon_image", BindingFlags.NonPublic | BindingFlags.Instance);
                // Item2 is the focused control's text, which the MsgCanceled tests use to read the
                // default button.
                seen = Tuple.Create(box.Text, box.ActiveControl.Text, (Icon)icon.GetValue(box));
                ((Button)box.Controls.Cast<Control>().First(c => c.Text == button)).PerformClick();
            };
            timer.Start();
            show();
            return seen;
        }

        [Fact]
        public void IsDigitAndIsNumeric()
        {
            Assert.True(CC.IsDigit("123"));
            Assert.False(CC.IsDigit(""));
            Assert.False(CC.IsDigit("12a"));
            Assert.True(CC.IsNumeric("-1.5"));
            Assert.False(CC.IsNumeric("abc"));
            Assert.False(CC.IsNumeric("1,000"));
        }

        [Fact]
        public void MsgCanceledIsTrueOnlyOnCancel()
        {
            bool canceled = false;
            var box = Answer("OK", () => canceled = CC.MsgCanceled("Start?"));
            Assert.Equal("Prime Number", box.Item1);
            Assert.Equal("OK", box.Item2);
            Assert.False(canceled);
            Answer("Cancel", () => canceled = CC.MsgCanceled("Start?"));
            Assert.True(canceled);
            // With true, Cancel has focus first; with false, OK does, like the no-argument call.
            // The return value still follows only the button pressed.
            Assert.Equal("Cancel", Answer("OK", () => canceled = CC.MsgCanceled("Start?", true)).Item2);
            Assert.False(canceled);
            Assert.Equal("OK", Answer("Cancel", () => canceled = CC.MsgCanceled("Start?", false)).Item2);
            Assert.True(canceled);
        }

        [Fact]
        public void ShowMsgIconFollowsMode()
        {
            var box = Answer("OK", () => CC.ShowMsg("x", CC.MSG_EXC));
            Assert.Equal("Prime Number", box.Item1);
            Assert.Same(SystemIcons.Exclamation, box.Item3);
            Assert.Same(SystemIcons.Error, Answer("OK", () => CC.ShowMsg("x", CC.MSG_ERR)).Item3);
            Assert.Same(SystemIcons.Information, Answer("OK", () => CC.ShowMsg("x", CC.MSG_INF)).Item3);
        }

        [Fact]
        public void GetAllControlsIsDepthFirst()
        {
            var form = new Form();
            var panel = new Panel();
            var inner = new Button();
            var last = new TextBox();
            panel.Controls.Add(inner);
            form.Controls.Add(panel);
            form.Controls.Add(last);
            // Children come straight after their container and before its next sibling: panel,
            // inner, then last.
            Assert.Equal(new Control[] { panel, inner, last }, CC.GetAllControls(form));
        }

        [Fact]
        public void CtrlKeyDownMovesOnEnter()
        {
            using (var form = new Form())
            {
                var boxes = new[] { new TextBox(), new TextBox(), new TextBox() };
                for (int i = 0; i < 3; i++) { boxes[i].TabIndex = i; form.Controls.Add(boxes[i]); }
                // Shown so that Select can move focus and ActiveControl reflects it.
                form.Show();
                boxes[1].Select();

                var e = new KeyEventArgs(Keys.Enter);
                CC.CtrlKeyDown(form, e);
                Assert.Same(boxes[2], form.ActiveControl);
                Assert.True(e.SuppressKeyPress);

                CC.CtrlKeyDown(form, new KeyEventArgs(Keys.Enter | Keys.Shift));
                Assert.Same(boxes[1], form.ActiveControl);

                // Ctrl+Enter is expected to be ignored: focus stays on boxes[1] and the key is not
                // suppressed.
                e = new KeyEventArgs(Keys.Enter | Keys.Control);
                CC.CtrlKeyDown(form, e);
                Assert.Same(boxes[1], form.ActiveControl);
                Assert.False(e.SuppressKeyPress);
            }
        }

        [Fact]
        public void SetFormCentresAtOneThird()
        {
            var form = new Form { Width = 300, Height = 200 };
            CC.SetForm(form);
            var screen = Screen.PrimaryScreen.Bounds;
            // On a 1920×1080 screen: Left = (1920 − 300) / 2 = 810, and Top = (1080 − 200) / 3 =
            // 293 once integer division drops the fraction.
            Assert.Equal((screen.Width - 300) / 2, form.Left);
            Assert.Equal((screen.Height - 200) / 3, form.Top);
        }

        [Fact]
        public void Gcd()
        {
            Assert.Equal(6, CC.Gcd(12, 18));
            Assert.Equal(1, CC.Gcd(17, 5));
        }

        [Fact]
        public void SqrtIsFloor()
        {
            Assert.Equal(12, CC.SQRT(144));
            // Floor root: 9² = 81 ≤ 99 < 100 = 10², so 9.
            Assert.Equal(9, CC.SQRT(99));
            var big = BigInteger.Pow(10, 40) + 7;
            // big² + 2·big is one less than (big + 1)², so the floor root is big itself, at a size
            // far past a double's 53-bit precision.
            Assert.Equal(big, CC.SQRT(big * big + 2 * big));
        }

        [Fact]
        public void NotCompositeIsStrongProbablePrimeTest()
        {
            Assert.True(CC.NotComposite(2, 97));
            // 2047 = 23 × 89 is composite yet passes base 2. Base 3 exposes it, and 21 = 3 × 7
            // fails base 3; the long overloads must agree.
            Assert.True(CC.NotComposite(2, 2047));
            Assert.False(CC.NotComposite(3, 2047));
            Assert.False(CC.NotComposite(3, 21));
            Assert.True(CC.NotComposite(2L, 97));
            Assert.False(CC.NotComposite(3L, 2047));
        }

        [Fact]
        public void ElapsedTimeInEachRange()
        {
            // 59999 ms drops its fraction to 59 seconds. From 60000 a minutes field appears, and
            // from 3600000 an hours field, each with zeros filled in.
            Assert.Equal("59 秒", CC.ElapsedTime(59999));
            Assert.Equal("1 分 0 秒", CC.ElapsedTime(60000));
            Assert.Equal("1 時間 0 分 0 秒", CC.ElapsedTime(3600000));
        }
    }
}
