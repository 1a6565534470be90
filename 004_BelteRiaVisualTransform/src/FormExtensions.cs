/*
 * Shows modal message boxes owned by a Windows Forms form, each with a single OK button. The
 * public extension methods forward to private helpers that call MessageBox.Show. The error
 * variants title the box with the form's caption plus " - Error", and the exception variant first
 * joins the messages of the whole inner-exception chain.
 */
using System;
using System.Windows.Forms;

namespace BelteRia.Visual.Transform;

public static class FormExtensions
{
    public static void DisplayMessage<TForm>(
        this TForm form,
        MessageBoxIcon icon,
        string caption,
        string message)
        where TForm : Form
    {
        Message(form, icon, caption, message);
    }

    public static void DisplayError<TForm>(this TForm form, string message)
        where TForm : Form
    {
        ErrorMessage(form, message);
    }

    public static void DisplayError<TForm>(this TForm form, Exception ex)
        where TForm : Form
    {
        ErrorMessage(form, ex);
    }

    private static void Message<TForm>(
        TForm form,
        MessageBoxIcon icon,
        string caption,
        string message)
        where TForm : Form
    {
        // The dialog result is never read, since OK is the only button.
        var pdReturn = MessageBox.Show(
            form,
            message,
            caption,
            MessageBoxButtons.OK,
            icon,
            MessageBoxDefaultButton.Button1);
    }

    private static void ErrorMessage<TForm>(TForm form, string message)
        where TForm : Form
    {
        // With form.Text "Orders", the caption reads "Orders - Error".
        var pdReturn = MessageBox.Show(
            form,
            message,
            form.Text + " - Error",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error,
            MessageBoxDefaultButton.Button1);
    }

    private static void ErrorMessage<TForm>(TForm form, Exception ex)
        where TForm : Form
    {
        var strMessage = ex.Message;

        // Walks down to the innermost exception, one message per line, so an outer "Save failed"
        // wrapping "Disk full" gives two lines.
        while (ex.InnerException != null)
        {
            strMessage = $"{strMessage}{Environment.NewLine}{ex.InnerException.Message}";

            ex = ex.InnerException;
        }

        ErrorMessage(form, strMessage);
    }
}
