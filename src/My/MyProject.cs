namespace List_of_Stuff.My
{
    /// <summary>
    /// The My namespace's Computer, handed on to the Visual Basic runtime's own.
    /// </summary>
    internal static class MyProject
    {
        internal static Microsoft.VisualBasic.Devices.Computer Computer { get; } = new Microsoft.VisualBasic.Devices.Computer();
    }
}
