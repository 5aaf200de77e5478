/*
 * Holds totals of files, bytes and folders; Clear zeroes all three and Copy overwrites all three
 * from another instance.
 */
namespace VSizeDir
{
	/// <summary>
	/// ファイル数、ファイル容量、ディレクトリ数の集計
	/// </summary>
	public class CTotalCount
	{
		public long FileCount = 0;
		public long FileSize = 0;
		public long DirCount = 0;

		public void Clear()
		{
			FileCount = 0;
			FileSize = 0;
			DirCount = 0;
		}

		public void Copy(CTotalCount cSource)
		{
			FileCount = cSource.FileCount;
			FileSize = cSource.FileSize;
			DirCount = cSource.DirCount;
		}
	}
}
