/*
 * Loads one CSV config file and hands each parsed row to the virtual PraseOneLineData hook. A
 * local copy under the path that ResourceManager.ReturnOS_Path returns is read directly. Otherwise
 * the streaming-assets copy is downloaded by a WWW coroutine that runs on the GameManager
 * instance. Subclasses set the file name, encoding and save flag in Initialize, which the base
 * constructor calls. SaveConfig writes a table of ArrayList rows back under the OS path. Dispose
 * clears the reader's data only when the save flag is set.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using CsvLib;
using System.Text;

public class ConfigBase:System.IDisposable
{
	/// <summary>
	/// Set by LoadConfig on the direct path or by LoadData after a download, so it stays null until
	/// a read has started and is still null if the download failed.
	/// </summary>
	private CsvStreamReader csvReader = null;
	private CsvStreamWriter csvWriter = null;
	/// <summary>
	/// Passed to the reader on creation; Dispose clears the reader's data only when this is true.
	/// </summary>
	private bool needSaveConfig = false;

	public string ConfigUpdatePath;

	private string configFileName;//配置文件名
	public string ConfigFileName
	{
		get {
			return this.configFileName;
		}
		protected set{
			this.configFileName = value;
		}
	}

    
    
    /// <summary>
    /// Relative folder prefixed to ConfigFileName for both the read paths and the save path.
    /// </summary>
    private string configlocalPath = "config/";
    
    private System.Text.Encoding encoding;
    
    protected bool NeedSaveConfig
    {
        set
        {
            this.needSaveConfig = value;
        }
    }
    
    protected System.Text.Encoding Encoding
    {
        set
        {
            this.encoding = value;
        }
    }
	/// <summary>
	/// Initialize is virtual and runs from here, so a subclass override runs before the subclass
	/// constructor body and cannot rely on anything that body sets.
	/// </summary>
	public ConfigBase()
	{
		Initialize();
	}
	
    protected virtual void PraseOneLineData(ArrayList dataArray)
    {

    }
	
    protected virtual void Initialize()
    {

    }

    protected virtual void UpdateConfig()
    {

    }

	public void CheckConfigExist()
    {
    }
	
	/// <summary>
	/// The yield waits for the download, so rows arrive a frame or more after LoadConfig returns;
	/// on a WWW error the URL is logged and no reader is created.
	/// </summary>
	private IEnumerator LoadData(string url)
	{
		WWW www = new WWW(url);
        
        yield return www;
        
        if(www.isDone)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                csvReader = new CsvStreamReader(www.bytes, this.encoding, this.needSaveConfig, new CsvStreamReader.OnFinishReadLineHandle(PraseOneLineData));
            }
            else
            {
                Debug.LogError(url + "   Error:::" + www.error);
            }
        }
	}

	public virtual void LoadConfig()
	{
        string url = ResourceManager.ReturnOS_Path(configlocalPath+ConfigFileName);

		// An existing local copy always wins and is parsed at once; only a missing one falls back
		// to the asynchronous streaming-assets download.
		if (!File.Exists(url))
        {
            url = ResourceManager.ReturnStreamingAssetsPath(configlocalPath+ConfigFileName);
			
			// ConfigBase is not a MonoBehaviour, so the coroutine is started on the GameManager
			// instance.
			GameManager.GetInstance().StartCoroutine(LoadData(url));
        }
        else
        {
			csvReader = new CsvStreamReader(url, this.encoding, this.needSaveConfig, new CsvStreamReader.OnFinishReadLineHandle(PraseOneLineData));
        }
	}
		

	/// <summary>
	/// Each entry of dataTable must be an ArrayList and each cell non-null, because rows are cast
	/// with as and every cell is written with ToString into csvWriter[i, j].
	/// </summary>
	public virtual void SaveConfig(ArrayList dataTable)
    {
         string url = ResourceManager.ReturnOS_Path(configlocalPath);
        
        if (string.IsNullOrEmpty(url))
        {
			return;
        }
 
        try
        {
            if (!Directory.Exists(url))
            {
                Directory.CreateDirectory(url);
            }
            csvWriter = new CsvStreamWriter(url+ConfigFileName, this.encoding);
        }
        catch(System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

        if (csvWriter != null)
        {
            int rowCount = dataTable.Count;

            if (rowCount > 0)
            {
                for (int i = 0; i < rowCount; i++)
                {
                    ArrayList array = dataTable[i] as ArrayList;
                    for (int j = 0; j < array.Count; j++)
                    {
                        csvWriter[i, j] = array[j].ToString();
                    }

                }
            }
        }    
    }
	
	/// <summary>
	/// Only the reader is cleared here; subclasses extend this to drop their own parsed data.
	/// </summary>
	public virtual void Dispose()
	{
		if (needSaveConfig)
		{
			if (csvReader != null)
			{				
				csvReader.ClearData();
			}
		}
		
	}
}
