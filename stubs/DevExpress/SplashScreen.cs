// Stand-in for the DevExpress WinForms controls (which can't be had here): shows a splash form
// while its parent form starts, and one wait form at a time on request.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    public class SplashScreenManager : Component
    {
        static Form waitForm;

        /// <summary>Shows the splash form now and closes it once the parent form is shown or disposed.</summary>
        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            Form splash = (Form)Activator.CreateInstance(splashFormType);
            splash.StartPosition = FormStartPosition.CenterScreen;
            splash.Show();
            splash.Refresh();
            parentForm.Shown += (s, e) => splash.Close();
            parentForm.Disposed += (s, e) => splash.Close();
        }

        public static void ShowForm(Type formType)
        {
            if (waitForm != null) return;
            // Show gives the new form the keyboard focus; the wait form is only a notice, so the
            // focus goes straight back to the control that had it.
            Control focused = Form.ActiveForm;
            while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
                focused = ((ContainerControl)focused).ActiveControl;
            waitForm = (Form)Activator.CreateInstance(formType);
            waitForm.StartPosition = FormStartPosition.CenterScreen;
            waitForm.Show();
            focused?.Focus();
            waitForm.Refresh();
        }

        public static void CloseForm()
        {
            if (waitForm == null) return;
            // Dispose, not Close: under a window manager Mono leaves a form shown during a
            // dialog on screen when it is only closed.
            waitForm.Dispose();
            waitForm = null;
        }
    }
}
