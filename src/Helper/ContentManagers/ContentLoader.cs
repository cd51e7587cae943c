/*
 * Defines the user data folders under the profile's My Games folder and offers small file helpers
 * for copying folders, loading textures and saving screenshots. The static constructor runs before
 * any member is first used. It creates the root, mods, settings and screenshot folders and copies
 * the bundled language files into LanguageFolder. Paths are joined by plain concatenation, so
 * folder values end with a slash.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

public static class ContentLoader
{
	public static string DataRoot = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/My Games/Voxterium/";
	public static string ModsFolder = DataRoot + "User/";
	public static string SaveFolder = DataRoot + "Settings/";
	public static string ScreenshotFolder = DataRoot + "ScreenShots/";
	public static string ReplaysFolder = DataRoot + "Replays/";
	public static string ConfigFile = "config.xml";
	public static string CacheFolder = DataRoot + "Cache/";
	public static string ProfilesFolder = DataRoot + "Profiles/";
	public static string BundledFolder = "./Content/Default_Languages/";
	public static string LanguageFolder = SaveFolder + "Languages/";

	static ContentLoader()
	{
		EnsureDirectory(DataRoot);
		EnsureDirectory(ModsFolder);
		EnsureDirectory(SaveFolder);
		EnsureDirectory(ScreenshotFolder);
		CopyTopFiles(BundledFolder, LanguageFolder);
	}

	/// <summary>
	/// Copies the whole tree only when the target folder does not yet exist, so an existing target
	/// is never updated. Each relative path is appended to targetDir, which must end with a
	/// separator.
	/// </summary>
	public static void CopyFilesRecursive(string sourceDir, string targetDir)
	{
		if (!Directory.Exists(targetDir))
		{
			Directory.CreateDirectory(targetDir);

			string[] files = Directory.GetFiles(sourceDir, "*.*", SearchOption.AllDirectories);

			foreach (string file in files)
			{
				string name = Path.GetRelativePath(sourceDir, file);

				Directory.CreateDirectory(Path.GetDirectoryName(targetDir + name));
				File.Copy(file, targetDir + name);
			}
		}
	}

	/// <summary>
	/// Follows the same rule for top-level files only. This is how the bundled languages reach
	/// LanguageFolder the first time.
	/// </summary>
	public static void CopyTopFiles(string sourceDir, string targetDir)
	{
		if (!Directory.Exists(targetDir))
		{
			Directory.CreateDirectory(targetDir);

			string[] files = Directory.GetFiles(sourceDir, "*.*", SearchOption.TopDirectoryOnly);

			foreach (string file in files)
			{
				string name = Path.GetFileName(file);

				File.Copy(file, targetDir + name);
			}
		}
	}

	public static void EnsureDirectory(string targetDir)
	{
		if (!Directory.Exists(targetDir))
		{
			Directory.CreateDirectory(targetDir);
		}
	}

	public static bool FileExists(string path)
	{
		return File.Exists(path);
	}

	public static void SaveScreenshot(RenderTarget2D target)
	{
		// Save results to disk

		string fileName = "Screenshot_" + DateTime.Now.ToString("ddMMyyyyHHmmss");

		fileName = ScreenshotFolder + fileName + ".png";

		using FileStream imgStream = new FileStream(fileName, FileMode.CreateNew);

		target.SaveAsPng(imgStream, target.Width, target.Height);

		imgStream.Close();
		imgStream.Dispose();
	}

	public static Stream OpenStream(string path)
	{
		if (FileExists(path))
		{
			return File.OpenRead(path);
		}
		else
		{
			throw new FileNotFoundException("file: " + path);
		}
	}

	public static Texture2D LoadTexture(string path)
	{
		if (FileExists(path))
		{
			using Stream imgStream = OpenStream(path);

			Texture2D texture = Texture2D.FromStream(
				Renderer.Device,imgStream
				);            

			imgStream.Close();
			imgStream.Dispose();

			return texture;
		}
		else
		{
			throw new FileNotFoundException("file: " + path);
		}
	}
}
