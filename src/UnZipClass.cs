/*
 * Extracts zip archives with SharpZipLib, reading entries in archive order and copying each one
 * through a single buffer owned by the instance. UnZipFile and UnZipStream drop folder paths and
 * write every file entry under its bare name. UnZipStream reads an archive held in memory as a
 * coroutine and skips entries whose compressed size is zero. UnZipDirectory keeps the folder
 * structure and skips entries whose names are rooted or contain a ".." segment. Target paths are
 * joined by plain concatenation, so the target must end with a separator. File.Create truncates,
 * so a later entry with the same name replaces an earlier one.
 */
using System;
using System.IO;
using System.Collections;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 功能:解壓檔案
/// </summary>
public class UnZipClass
{
	/// <summary>
	/// Copy buffer shared by every method of the instance; its size sets how much is read per step.
	/// </summary>
	private byte[] buffer = new byte[20480];
	
	public UnZipClass(int bufferSize)
	{
		buffer = new byte[bufferSize];
	}
	
	public UnZipClass()
	{}
	
	public void UnZipFile(string zipFilePath, string unZipFilePatah) 
	{
	    using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFilePath)))
	    {
	        ZipEntry theEntry;
	        while ((theEntry = zipStream.GetNextEntry()) != null)
	        {
				// Only the last path part is kept, so "a/x.txt" and "b/x.txt" both go to the same
				// file.
				String fileName = Path.GetFileName(theEntry.Name);
				
                // Folder entries give an empty name and are skipped.
                if (!String.IsNullOrEmpty(fileName))
                {
					//根據壓縮實體名稱創造第2個實體
                    using (FileStream streamWriter = File.Create(unZipFilePatah + fileName))
                    {
                        while (true)
                        {
                            // Zero means the end of the current entry, not of the archive.
                            int size = zipStream.Read(buffer, 0, buffer.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(buffer, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
	        }
	    }
	}
	
	public IEnumerator UnZipStream(byte[] iStream, string unZipFilePatah)
	{
		// Covers the whole array, from offset 0 to its full length.
		MemoryStream stmInput = new MemoryStream( iStream, 0, iStream.Length );
		
	    ZipInputStream zipStream = new ZipInputStream(stmInput);
        ZipEntry zipEntry = null;
        while ((zipEntry = zipStream.GetNextEntry()) != null)
        {
            String fileName = Path.GetFileName(zipEntry.Name);

            if (!String.IsNullOrEmpty(fileName))
            {
                if (zipEntry.CompressedSize == 0)
                {
                    continue;
                }

                //根據壓縮實體名稱創造第2個實體
                using (FileStream stream = File.Create(unZipFilePatah + fileName))
                {
                    while (true)
                    {
                        int size = zipStream.Read(buffer, 0, buffer.Length);
                        if (size > 0)
                        {
                            stream.Write(buffer, 0, size);
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                // Yields only after a file is written; folder entries, empty names and empty entries
                // produce no yield.
                yield return true;
            }
        }
	}
	
	
    /// <summary>
    /// 解壓資料夾
    /// </summary>
    public void UnZipDirectory(string zipDirectoryPath, string unZipDirecotyPath)
    {
        using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipDirectoryPath)))
        {
            ZipEntry theEntry;
            while ((theEntry = zipStream.GetNextEntry()) != null)
            {
                // Rejected entries are skipped while extraction continues, so nothing can be
                // written outside the target folder.
                if (!StaysInsideTarget(theEntry.Name))
                {
                    continue;
                }

                String directoryName = Path.GetDirectoryName(theEntry.Name);
                String fileName = Path.GetFileName(theEntry.Name);
                
                if (!String.IsNullOrEmpty(directoryName))
                {
                    // Creates the entry's folder under the target before its file is written;
                    // creating one that already exists is allowed.
                    Directory.CreateDirectory(unZipDirecotyPath + directoryName);
                }

                if (!String.IsNullOrEmpty(fileName))
                {
                    if (theEntry.CompressedSize == 0)
                    {
                        // An empty entry is skipped; the entries after it are still written.
                        continue;
                    }

                    if (theEntry.IsDirectory)
                    {
                        // Creates the parent folder of the entry's full target path.
                        directoryName = Path.GetDirectoryName(unZipDirecotyPath + theEntry.Name);
                        Directory.CreateDirectory(directoryName);
                    }

                    //根據壓縮實體名稱創造第2個實體
                    using (FileStream streamWriter = File.Create(unZipDirecotyPath + theEntry.Name))
                    {
                        while (true)
                        {
                            int size = zipStream.Read(buffer, 0, buffer.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(buffer, 0, size);
                            }
                            else
                            {
                                break;
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rejects empty or rooted names and any name with a ".." segment between / or \. For example,
    /// "a/../b.txt" is rejected, but "a/..b.txt" passes because its segment is "..b.txt".
    /// </summary>
    private static bool StaysInsideTarget(string entryName)
    {
        if (String.IsNullOrEmpty(entryName) || Path.IsPathRooted(entryName))
        {
            return false;
        }

        foreach (string part in entryName.Split('/', '\\'))
        {
            if (part == "..")
            {
                return false;
            }
        }

        return true;
    }
}
