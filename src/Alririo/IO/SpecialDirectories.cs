using System;
using System.IO;
using System.Reflection;

namespace Alririo.IO
{
	/// <summary>
	/// Per-user data folders named after the entry assembly's company and product; they are
	/// created when first asked for.
	/// </summary>
	public static class SpecialDirectories
	{
		public static string CompanyApplicationData => Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Company)).FullName;

		public static string ProductApplicationData => Directory.CreateDirectory(Path.Combine(CompanyApplicationData, Product)).FullName;

		private static string Company => Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "Alririo";

		private static string Product => Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "Alririo";
	}

	public static class PathEx
	{
		public static string GetFullPath(string path, string basePath) => Path.GetFullPath(path, basePath);
	}

	public static class DirectoryName
	{
		/// <summary>
		/// The path with one trailing separator, or none.
		/// </summary>
		public static string Normalize(string path, bool trailingSeparator) => Path.TrimEndingDirectorySeparator(path) + (trailingSeparator ? Path.DirectorySeparatorChar.ToString() : string.Empty);
	}

	public static class DirectoryInfoExtensions
	{
		public static string GetSubpath(this DirectoryInfo self, string relativePath) => Path.Combine(self.FullName, relativePath);
	}
}
