/// <summary>
/// Contract with SaveToFile returning a string, LoadFromFile taking a path, and GetFileContent.
/// </summary>
public interface Saveable
{
	string SaveToFile();

	void LoadFromFile(string path);

	string GetFileContent();
}
