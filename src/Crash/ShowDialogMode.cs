public enum ShowDialogMode
{
	QueueIfDialogOpen,
	// over the open dialog, which is active again once this one closes
	ShowOnTop
}
