using System.IO;

// Image cache files (avatars) under Application.persistentDataPath; callers pass full paths.
public static class FileHandler
{
	public static bool isExist(string path)
	{
		return File.Exists(path);
	}

	public static byte[] readBytes(string path)
	{
		return File.ReadAllBytes(path);
	}

	public static void writeBytes(string path, byte[] data)
	{
		File.WriteAllBytes(path, data);
	}
}
