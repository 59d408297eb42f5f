/// <summary>
/// Three button sets: OK only, OK with Cancel, and Cancel only.
/// </summary>
public enum ButtonType { OK, OK_CANCEL, CANCEL }
