/*
 * A lazily created singleton that appends text to TextWord.txt under Application.dataPath.
 * OpenFile must be called before WriteFile, and CloseFile afterwards. The writer opens in append
 * mode, so earlier content is kept.
 */
using UnityEngine;
using System.IO;

public class OG_File  {

    private static OG_File instance;
    private StreamWriter m_writer;
    private string m_filePath = string.Format("{0}{1}", Application.dataPath, "/TextWord.txt");


    static public OG_File GetInstance()
    {
        if (instance == null)
        {
            instance = new OG_File();            
        }
        return instance;       
    }

   public void OpenFile()
    {
        m_writer = new StreamWriter(m_filePath, true);        
    }
    
   /// <summary>
   /// Each call writes the text and then a line break, flushing after each part so the line reaches
   /// disk at once.
   /// </summary>
   public void WriteFile(string _str)
    { 
        m_writer.Write(_str);
        m_writer.Flush();
        m_writer.WriteLine();
        m_writer.Flush();
    }

    public void CloseFile()
    {
        if (m_writer != null)
        {
            m_writer.Close();
            m_writer.Dispose();
            m_writer = null;
        }       
    }
}
