/// <summary>
/// Logging entry point whose Log method does nothing with the message.
/// </summary>
public static class EditorDebugLog {
	public static void Log(string message) {
    }
}
