// Stand-in for the phone's native rate-us dialog: it prints that the dialog is shown.
public static class NoobDialogPlugin
{
	public static void CallRateUsDialog()
	{
		System.Console.WriteLine("[rate-us dialog] shown");
	}
}
