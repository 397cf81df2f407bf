/*
 * Runs WWW downloads keyed by URL, with at most one task per URL in a dictionary. RequestWWWFile
 * creates a task and starts it at once. After that, _Update must be called every frame, because
 * each task only checks for completion or timeout inside UpdateLoad. The timeout is a stall window
 * that restarts whenever progress has risen. When a task ends it removes itself from the manager,
 * calls its callback once, and then drops both the callback and its WWW reference.
 */
using System.Collections.Generic;
using UnityEngine;

public class DownloadManager : Singleton<DownloadManager>
{
	/// <summary>
	/// isDone is true only when the request finished with no WWW error. On a timeout or an error it
	/// is false, and the WWW it passes may hold an incomplete result.
	/// </summary>
	public delegate void DownloadCompleteCallback(WWW w ,bool isDone);

    public class DownloadTask
    {
        public enum DownStatus
        {
            DONE = 0,
            TIMEOUT,
            ERROR,
        }

        /// <summary>
        /// The callback is added to onComplete here, but no request is sent until BeginLoad runs.
        /// </summary>
        public DownloadTask(string url, DownloadManager.DownloadCompleteCallback cb, float timeout, ThreadPriority priority)
        {
            curURL = url;
            curPriority = priority;
            this.onComplete += cb;
            this.timeout = timeout;
        }

        public WWW www;
        private float timeRemain;
        private string curURL;
        private ThreadPriority curPriority;
        public event DownloadCompleteCallback onComplete;
        private float timeout;
        private bool isLoad;

        public bool Loading
        {
            get { return this.isLoad; }
        }
        /// <summary>
        /// Progress recorded at the last timeout check. It starts at 0, so any progress at all
        /// passes the first check.
        /// </summary>
        private float preProgress;
        //开始下载
        public void BeginLoad()
        {
            EldaRaCore.Log(string.Format("DownLoad From Server: {0}", curURL));
            this.isLoad = true;
            this.timeRemain = timeout;
            this.www = new WWW(curURL);
            www.threadPriority = curPriority;
        }
        //下载时执行
        public void UpdateLoad()
        {
            if (isLoad)
            {               
                // Timeout measures stalls, not total time. With timeout 10, if progress went from
                // 0.2 to 0.5 in the first 10 seconds, the timer restarts for another 10. Only when
                // progress has not risen since the last check does the task time out.
                timeRemain -= Time.deltaTime;
                //末下载完成
                if (!www.isDone)
                {
                    if (timeRemain <= 0)
                    {
                        if (www.progress > preProgress)
                        {
                            timeRemain = timeout;
                            preProgress = www.progress;
                        }
                        else
                        {
                            OnLoadComplete(DownStatus.TIMEOUT);
                        }
                    }
                }
                else
                {
                    OnLoadComplete(DownStatus.DONE);
                }
            }
        }
        //释放资源
        public void Dispose()
        {
            // The callback is cleared first, so a cancelled task never reports. This does not
            // remove the task from the manager's dictionary; StopDownLoadTask does that before
            // calling here.
            this.onComplete = null;
            this.isLoad = false;
            if (this.www != null)
            {
                this.www.Dispose();
                this.www = null;
            }
        }
        //下载完成
        void OnLoadComplete(DownStatus status)
        {
            isLoad = false;
            // The task is removed before the callbacks run, so a callback can request the same URL
            // again and get a new task.
            Singleton<DownloadManager>.Instance.RemoveDownLoadTask(this.curURL);
            if (status == DownStatus.TIMEOUT)
            {
                Debug.LogWarning(string.Format("Download File {0} TIMEOUT ", curURL));

                if (onComplete != null)
                    onComplete(www, false);
            }
            else
            {
                if (onComplete != null)
                {
                    if (string.IsNullOrEmpty(www.error))
                    {
                        onComplete(www, true);
                    }
                    else
                    {
                        Debug.LogWarning(string.Format("Download File {0} error: {1}", curURL, www.error));
                        onComplete(www, false);
                    }
                }
            }
			// The WWW reference is cleared but the WWW is not disposed here. Disposing it is left
			// to the code that received it in the callback.
			onComplete = null;
            www = null;
        }
    }

    private Dictionary<string, DownloadTask> downloads = new Dictionary<string, DownloadTask>();

    /// <summary>
    /// A second request for a URL that is still in the dictionary is ignored, callback included, so
    /// only the first caller is notified.
    /// </summary>
    public void RequestWWWFile(string url, DownloadCompleteCallback cb,float timeout = 10f, ThreadPriority priority = ThreadPriority.Normal)
    {
        if (!downloads.ContainsKey(url))
        {
            DownloadTask task = new DownloadTask(url, cb,timeout, priority);
            downloads.Add(url,task);
            task.BeginLoad();
        }        
    }

    public DownloadTask GetDownloadTask(string url)
    {
        DownloadTask task;
        if (downloads.TryGetValue(url, out task))
        {
            return task;
        }
        return null;
    }

    public bool RemoveDownLoadTask(string url)
    {
        return downloads.Remove(url);
    }

    //取消下载任务
    public void StopDownLoadTask(string url)
    {
        DownloadTask dt;
        if (downloads.TryGetValue(url, out dt))
        {
            downloads.Remove(url);
            // Only a task that is still loading is disposed. It has already been taken out of the
            // dictionary above.
            if (dt.Loading)
            {
                dt.Dispose();
            }
        }
    }

    /// <summary>
    /// Returns 0 for an unknown URL and also once a download has ended, because a finished task
    /// removes itself.
    /// </summary>
    public float GetWWWProgress(string url)
    {
        DownloadTask task;
        if (downloads.TryGetValue(url,out task)&&task.www !=null)
        {
            return task.www.progress;
        }
        return 0f;
    }

    public void _Update()
    {
        if (downloads.Count == 0) return;
        // The loop runs over a copy of the values, because UpdateLoad can remove tasks, and
        // callbacks can add tasks, while it is running.
        List<DownloadTask> dt = new List<DownloadTask>(downloads.Values);
        for (int i = 0; i < dt.Count; i++)
            dt[i].UpdateLoad();
    }
}
