/*
 * Queues asset bundle loads by priority and runs a few of them at a time. The static DownLoad
 * overloads normalise the path, return early on an earlier failure or a cache hit, then wrap the
 * request in a ResourceNodeCtr and append it to one of three static queues. SafeUpdate, driven
 * from Update of a live ResourceCtr, starts queued nodes under a shared budget and nulls out the
 * ones that have ended. Each started node runs one coroutine that either fetches through ResourceM
 * and a WWW or opens a bundle file under ZipBundleCtr.root, then passes the loaded object to the
 * success hook or null to the fail hook, and sets isEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResourceCtr : MonoBehaviour
{
    /// <summary>
    /// Success hooks get the loaded object; every failure path in this file calls the fail hook
    /// with null.
    /// </summary>
    public delegate void DownLoadHook(UnityEngine.Object ob);
    /// <summary>
    /// Picks the queue a node joins; HIGHT also raises the WWW thread priority, keeps loads
    /// synchronous unless asyc is set, and shows a message when a download stalls.
    /// </summary>
    public enum PRIORITY
    {
        HIGHT,
        NORMAL,
        LOW,
    }
    private DownLoadHook hook = null;
    private DownLoadHook failHook = null;

    public GameObject ui;

    public GameObject progress;

    public UILabel proLabel;

    public BoxCollider bc = null;

    private ResourceNodeCtr currNode;

    /// <summary>
    /// Lower bound SetProgress applies, so the bar is never drawn shorter than 3 units of progress.
    /// </summary>
    private int minProgress = 3;

    /// <summary>
    /// These queues are static, so every ResourceCtr instance shares them; ended entries are set to
    /// null in place and pruned later.
    /// </summary>
    private static List<ResourceNodeCtr> highQ = new List<ResourceNodeCtr>();
    private static List<ResourceNodeCtr> normalQ = new List<ResourceNodeCtr>();
    private static List<ResourceNodeCtr> lowQ = new List<ResourceNodeCtr>();

    /// <summary>
    /// Each shorter overload fills in defaults (NORMAL priority, no fail hook, synchronous load,
    /// timeout 300) and ends in the six-argument DownLoad.
    /// </summary>
    public static void DownLoad(string fullPath, DownLoadHook f)
    {
        ResourceCtr.DownLoad(fullPath, f, PRIORITY.NORMAL);
    }

    public static void DownLoad(string fullPath, DownLoadHook f, PRIORITY priortity, int timeout = 300)
    {
        ResourceCtr.DownLoad(fullPath, f, null, priortity, timeout);
    }

    public static void DownLoad(string fullPath, DownLoadHook f, DownLoadHook fail)
    {
        ResourceCtr.DownLoad(fullPath, f, fail, PRIORITY.NORMAL);
    }

    public static void DownLoad(string path, string file, DownLoadHook f)
    {
        ResourceCtr.DownLoad(path, file, f, PRIORITY.NORMAL);
    }

    public static void DownLoad(string path, string file, DownLoadHook f, PRIORITY priortity)
    {
        ResourceCtr.DownLoad(path, file, f, null, priortity);
    }


    public static void DownLoad(string path, string file, DownLoadHook f, DownLoadHook fail)
    {
        ResourceCtr.DownLoad(path, file, f, fail, PRIORITY.NORMAL);
    }

    /// <summary>
    /// path and file are joined with no separator, so the caller supplies the slash: "prefabs/" +
    /// "shop" gives "prefabs/shop".
    /// </summary>
    public static void DownLoad(string path, string file, DownLoadHook f, DownLoadHook fail, PRIORITY priortity)
    {
        ResourceCtr.DownLoad(path + file, f, fail, priortity);
    }

    public static void DownLoad(string fullPath, DownLoadHook f, DownLoadHook fail, PRIORITY priortity)
    {
        ResourceCtr.DownLoad(fullPath, f, fail, priortity, false, 300);
    }

    public static void DownLoad(string fullPath, DownLoadHook f, DownLoadHook fail, PRIORITY priortity, int timeout)
    {
        ResourceCtr.DownLoad(fullPath, f, fail, priortity, false, timeout);
    }
    /// <summary>
    /// Order matters: the path is rewritten first, so the failure check, the cache check and the
    /// bundle name all use the rewritten path.
    /// </summary>
    public static void DownLoad(string fullPath, DownLoadHook f, DownLoadHook fail, PRIORITY priortity, bool asyc,int timeout = 300)
    {
        // A path ending in a slash, such as "atlas/", has an empty file name and fails at once.
        if (Path.GetFileNameWithoutExtension(fullPath) == string.Empty )//根本没颗文件
        {
            if (fail != null)
            {
                fail(null);
            }
            return;
        }

        // Only one branch of this chain applies; atlas paths are flagged but never renamed.
        bool isAtlas = false;
        if (fullPath.StartsWith("atlas/"))
        {
            isAtlas = true;
        }
        else if (fullPath.StartsWith("changjing_efecs/") && !Path.GetFileName(fullPath).StartsWith("ce_"))
        {
            // Adds the folder's file prefix when it is missing, e.g. "changjing_efecs/fire"
            // becomes "changjing_efecs/ce_fire"; names already carrying the prefix are left alone.
            fullPath = Path.GetDirectoryName(fullPath) + "/ce_" + Path.GetFileName(fullPath);
        }
        else if (fullPath.StartsWith("EffectPrefabs/") && !Path.GetFileName(fullPath).StartsWith("ep_"))
        {
            fullPath = Path.GetDirectoryName(fullPath) + "/ep_" + Path.GetFileName(fullPath);
        }
        else if (fullPath.StartsWith("prefabs/") && !Path.GetFileName(fullPath).StartsWith("ui_"))
        {
            fullPath = Path.GetDirectoryName(fullPath) + "/ui_" + Path.GetFileName(fullPath);
        }

        if (ResourceM.CheckFail(fullPath))//之前下载失败过,直接返回失败
        {
            if (fail != null)
            {
                fail(null);
            }
            return;
        }

        // Queued nodes are only started by SafeUpdate on a live ResourceCtr; this step makes sure
        // a persistent "ResourceDownload" object exists before anything is queued.
        if (GameObject.Find("ResourceDownload") == null)  //创建唯一的资源下载控制类
        {
            var prefab = ResourceLoader<GameObject, DefaultParser>.RawObject("prefabs/ResourceDownload");
            var instance = GameObject.Instantiate(prefab) as GameObject;
            instance.name = "ResourceDownload";
            GameObject.DontDestroyOnLoad(instance);
        }

        // The cache lookup is keyed by the bare file name without directory or extension; on a hit
        // no node is created or queued.
        if (PhoneCache.CheckCache(Path.GetFileNameWithoutExtension(fullPath), f))
        {
            return;
        }
        // Nodes default to cacheEnable = true, but this value overrides that default, so every
        // node queued here passes false to ResourceM.StartDownload.
        bool cacheEnable = false;
        var loadFromLocal = false;
        // Example: "prefabs/ui_shop" becomes StreamAssetPath() + "prefabs/ui_shop.assetbundle".
        var bundleName = PhoneCache.StreamAssetPath() + fullPath + ".assetbundle";
        if (HideDownload.CheckDownload(fullPath))
        {
            loadFromLocal = true;
            // A local load keeps only the file name, so "prefabs/ui_shop" becomes
            // "ui_shop.assetbundle", which _Download2 looks for under ZipBundleCtr.root.
            bundleName = string.Format("{0}.assetbundle", Path.GetFileNameWithoutExtension(fullPath));
        }
        var node = ResourceNodeCtr.New(bundleName, f, fail, priortity, asyc, isAtlas, timeout,loadFromLocal);
        node.cacheEnable = cacheEnable;

        // LOW, and any value other than HIGHT or NORMAL, goes to lowQ.
        if (priortity == PRIORITY.HIGHT)
        {
            highQ.Add(node);
        }
        else if (priortity == PRIORITY.NORMAL)
        {
            normalQ.Add(node);
        }
        else
        {
            lowQ.Add(node);
        }
    }

    /// <summary>
    /// Returns true while any queued node has not ended, including nodes that were queued but never
    /// started.
    /// </summary>
    public static bool IsDowning()
    {
        // List.Remove drops only the first null, so the loops below still have to skip nulls.
        highQ.Remove(null);
        normalQ.Remove(null);
        lowQ.Remove(null);

        foreach (ResourceNodeCtr node in highQ)
        {
            if (node != null)
            {
                if (!node.isEnd)
                {
                    return true;
                }
            }
        }
        foreach (ResourceNodeCtr node in normalQ)
        {
            if (node != null)
            {
                if (!node.isEnd)
                {
                    return true;
                }
            }
        }
        foreach (ResourceNodeCtr node in lowQ)
        {
            if (node != null)
            {
                if (!node.isEnd)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static int GetCount()
    {
        return GetCount(PRIORITY.LOW) + GetCount(PRIORITY.NORMAL) + GetCount(PRIORITY.HIGHT);
    }

    /// <summary>
    /// Counts started nodes in one queue. In this file nothing resets isDownloading, so a node that
    /// has ended still counts until SafeUpdate nulls it out.
    /// </summary>
    public static int GetCount(PRIORITY priority)
    {
        // lowQ is the fallback, so any value other than NORMAL or HIGHT counts the low queue.
        List<ResourceNodeCtr> queue = lowQ;
        if (priority == PRIORITY.NORMAL)
        {
            queue = normalQ;
        }
        else if (priority == PRIORITY.HIGHT)
        {
            queue = highQ;
        }

        queue.Remove(null);
        int count = 0;
        foreach (ResourceNodeCtr node in queue)
        {
            if(node == null)
            {
                continue;
            }
            if (node.isDownloading)
            {
                count++;
            }
        }

        return count;

    }

    void Update()
    {
        // SafeUpdate is passed to Scheduler.Call once per frame.
        Scheduler.Call(SafeUpdate);
    }
    /// <summary>
    /// Starts queued nodes under a shared budget, count. High priority may start up to 5 of its own
    /// (it breaks when count &gt; 3). Normal may start only while count &lt;= 2, and its newly
    /// started nodes raise count too. Low starts at most one, and only when nothing above it has
    /// counted.
    /// </summary>
    void SafeUpdate()
    {
        // Each call prunes at most one null per queue, because Remove stops at the first match.
        highQ.Remove(null);
        normalQ.Remove(null);
        lowQ.Remove(null);

        ShowProgress();

        // count holds the nodes started or already running in this pass and carries from one queue
        // to the next; ended and null slots never add to it.
        int count = 0;
        for (int i = 0; i < highQ.Count; i++)
        {
            if (highQ[i] == null)
            {
                continue;
            }
            if (highQ[i].isEnd)
            {
                // The slot is set to null, not removed, so the indices of the rest of the loop
                // stay valid.
                highQ[i] = null;
                continue;
            }
            // Trace with five idle high nodes: the first four start and raise count to 4, then the
            // fifth meets this check and breaks.
            if (count > 3)
            {
                break;
            }
            if (highQ[i].isDownloading)
            {
                count++;
                continue;
            }
            count++;
            highQ[i].StartDownload();
        }
        for (int i = 0; i < normalQ.Count; i++)
        {
            // With no high activity, three normal nodes start (count 0, 1, 2), then 3 > 2 breaks;
            // with three or more high nodes active, no normal node starts.
            if (count > 2)
            {
                break;
            }
            if (normalQ[i] == null)
            {
                continue;
            }
            if (normalQ[i].isEnd)
            {
                normalQ[i] = null;
                continue;
            }
            if (normalQ[i].isDownloading)
            {
                count++;
                continue;
            }
            count++;
            normalQ[i].StartDownload();
        }
        for (int i = 0; i < lowQ.Count; i++)
        {
            // Low nodes run only when count is 0, that is when no high or normal node is running
            // or was started in this pass.
            if (count > 0)
            {
                break;
            }
            if (lowQ[i] == null)
            {
                continue;
            }
            if (lowQ[i].isEnd)
            {
                lowQ[i] = null;
                continue;
            }
            // One low node at a time: a running low node stops the scan, and starting one also
            // breaks.
            if (lowQ[i].isDownloading)
            {
                break;
            }

            lowQ[i].StartDownload();
            break;
        }
    }

    void ShowProgress()
    {
        // Hides the ui object on every SafeUpdate pass; nothing in this file activates it.
        ui.SetActive(false);
    }

    /// <summary>
    /// Clamps to [minProgress, 100] and sets the bar's x scale to three times that value: 50 gives
    /// 150, and 1 is raised to 3, which gives 9.
    /// </summary>
    void SetProgress(int progress)
    {
        if (progress > 100)
        {
            progress = 100;
        }
        if (progress < minProgress)
        {
            progress = minProgress;
        }
        this.progress.transform.localScale = new Vector3(3 * progress, this.progress.transform.localScale.y, this.progress.transform.localScale.z);
        proLabel.text = progress.ToString();
    }
}

/// <summary>
/// Holds one queued load: its bundle name, its hooks, its priority and the state flags that
/// SafeUpdate reads.
/// </summary>
public class ResourceNodeCtr
{
    /// <summary>
    /// The bundle name built in DownLoad: either a stream-asset path ending in ".assetbundle" or a
    /// bare "name.assetbundle" for local loads.
    /// </summary>
    public string fullPath;
    private ResourceCtr.DownLoadHook succ;
    private ResourceCtr.DownLoadHook fail;

    private ResourceCtr.PRIORITY priortity;

    /// <summary>
    /// StartDownload sets isDownloading; isEnd is set when the coroutine finishes and tells
    /// SafeUpdate to clear the slot.
    /// </summary>
    public bool isDownloading;
    public bool isEnd;

    /// <summary>
    /// Only the asynchronous, non-atlas branch of _Download assigns this request; _Download2 uses
    /// its own local request.
    /// </summary>
    private AssetBundleRequest r;

    /// <summary>
    /// Passed to ResourceM.StartDownload; the stall and overall limits in _Download are fixed and
    /// do not use it.
    /// </summary>
    private int timeout;

    public int startTime;

    private int retry;

    public bool cacheEnable = true;

    private bool asyn;

    private bool isAtlas = false;

    private bool fromLocal = false;

    /// <summary>
    /// cacheEnable is not a parameter here; it keeps its default of true unless the caller sets it
    /// afterwards, as DownLoad does.
    /// </summary>
    public static ResourceNodeCtr New(string fullPath, ResourceCtr.DownLoadHook succ, ResourceCtr.DownLoadHook fail, ResourceCtr.PRIORITY priortity, bool asyn, bool isAtlas = false, int timeout = 300, bool fromLocal=false)
    {
        ResourceNodeCtr node = new ResourceNodeCtr();
        node.fullPath = fullPath;
        node.succ = succ;
        node.priortity = priortity;
        node.fail = fail;
        node.r = null;
        node.asyn = asyn;
        node.timeout = timeout;
        node.isAtlas = isAtlas;
        node.fromLocal = fromLocal;
        return node;
    }
    /// <summary>
    /// Until ResourceM reports exactly 100, returns that value times 90; after that, returns 90
    /// plus a tenth share of the asset load, e.g. r.progress 0.5 gives 95, or 90 when no async
    /// request exists.
    /// </summary>
    public int progress
    {
        get
        {
            if (ResourceM.GetProgress(fullPath) == 100f)
            {
                if (r == null)
                {
                    return 90;
                }
                return (int)(90f + r.progress * 10f);
            }
            else
            {
                return (int)(ResourceM.GetProgress(fullPath) * 90f);
            }
        }
    }

    /// <summary>
    /// Called once per node by SafeUpdate, which skips nodes already marked isDownloading; the
    /// lambda passed to Coroutine.DispatchService also sets isEnd.
    /// </summary>
    public void StartDownload()
    {
        startTime = Logic.GameUtil.Tick;
        isDownloading = true;

        if (!fromLocal)
        {
            Coroutine.DispatchService(_Download(), null, () =>
            {
                isEnd = true;
            });
        }
        else
        {
            Coroutine.DispatchService(_Download2(), null, () =>
            {
                isEnd = true;
            });
        }
    }

    IEnumerator _Download()
    {
        // currProgress and currNow record the last progress change, for stall detection; now
        // records the start, for the overall limit and the log.
        float currProgress = 0;
        int currNow = Logic.GameUtil.Tick;
        int now = Logic.GameUtil.Tick;

        WWW www = ResourceM.StartDownload(fullPath, cacheEnable, timeout);
        if (priortity == ResourceCtr.PRIORITY.HIGHT)
        {
            if (www != null)
            {
                www.threadPriority = ThreadPriority.High;
            }
        }
        while (true)
        {

            float progress = ResourceM.GetProgress(fullPath);
            if (currProgress != progress)
            {
                currProgress = progress;
                currNow = Logic.GameUtil.Tick;
            }
            // A negative progress or more than 600000 Tick units since the start counts as
            // failure: the entry is removed from ResourceM, marked failed, and the fail hook runs.
            if (progress < 0 || Logic.GameUtil.Tick - now > 600 * 1000)
            {
                ResourceM.Remove(fullPath);
                ResourceM.Fail(fullPath);
                if (fail != null)
                {
                    fail(null);
                }
                isEnd = true;
                yield break;
            }
            // Stall rule: no progress change for 30000 Tick units after progress has left 0. A
            // download stuck at 0 is caught only by the overall limit above.
            if (Logic.GameUtil.Tick - currNow > 30 * 1000 && currProgress > 0)
            {
                ResourceM.Remove(fullPath);
                ResourceM.Fail(fullPath);
                if (fail != null)
                {
                    fail(null);
                }
                isEnd = true;

                if (priortity == ResourceCtr.PRIORITY.HIGHT)
                {
                    MessageM.ShowMessage(L.MessageM_1);
                }
                yield break;
            }
            // Progress must equal exactly 100 to leave the loop.
            if (progress == 100f)
            {
                break;
            }
            yield return null;
        }

        UnityEngine.Object ob = null;
        // Loading needs a WWW with no error, a loaded bundle and a success hook; with no success
        // hook, ob stays null and the node ends through ResourceM.Done without calling either
        // hook.
        if (www != null && string.IsNullOrEmpty(www.error) && succ != null && www.assetBundle != null)
        {
            // Loads asynchronously when asyn is set, or for non-high priority on a
            // single-processor device; otherwise mainAsset is read synchronously.
            if (asyn || (priortity != ResourceCtr.PRIORITY.HIGHT && PhoneCache.processorCount == 1))
            {
				if (!isAtlas)
				{
                    // The asset name is the URL's file name without its extension, e.g.
                    // ".../ui_shop.assetbundle" gives "ui_shop".
                    r = www.assetBundle.LoadAsync(Path.GetFileNameWithoutExtension(www.url), typeof(UnityEngine.Object));
					while (r != null)
					{
						if (r.isDone)
						{
							break;
						}
						yield return null;
					}
					try
					{
						if (r != null)
						{
							ob = r.asset;
						}
					}
					catch (Exception ex)
					{
						UnityEngine.Debug.Log(string.Format("下载资源{0}出错：{1}", fullPath, ex));
					}
				}
				else
				{
					try
					{
						if (www.assetBundle != null)
						{
                            ob = www.assetBundle.mainAsset;
						}
					}
					catch (Exception ex)
					{
						UnityEngine.Debug.Log(ex);
					}
				}
            }
            else
            {
                try
                {
                    if (www.assetBundle != null)
                    {
                        ob = www.assetBundle.mainAsset;
                    }
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.Log(ex);
                }
            }
        }
        // Exceptions from retrieving the asset are only logged, so they leave ob null and take the
        // failure branch below.
        if (ob != null)
        {
            App.log.Trace("ResourceNodeCtr", "资源{0}下载成功，耗时：{1}", Path.GetFileNameWithoutExtension(fullPath), Logic.GameUtil.Tick - now);
            if (succ != null)
            {
                succ(ob);
            }
        }
        else
        {
            // The fail path runs only when both hooks are present; ob is null here, so fail
            // receives null.
            if (fail != null && succ != null)
            {
                ResourceM.Remove(fullPath);
                ResourceM.Fail(fullPath);
                fail(ob);
                isEnd = true;
                yield break;
            }
        }
        // Also reached when ob is null but one of the hooks is missing, so such nodes end as done,
        // not failed.
        ResourceM.Done(fullPath);

        isEnd = true;
    }

    /// <summary>
    /// Loads a bundle from disk with no ResourceM progress tracking, and calls none of
    /// ResourceM.Remove, Fail or Done.
    /// </summary>
    IEnumerator _Download2()
    {
        // Example: the node name "ui_shop.assetbundle" resolves to ZipBundleCtr.root +
        // "/ui_shop.assetbundle".
        var ffile = ZipBundleCtr.root + "/" + Path.GetFileName(fullPath);
        if (!File.Exists(ffile))
        {
            if (fail != null)
            {
                try
                {
                    fail(null);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex);
                }
            }
            isEnd = true;
            yield break;
        }
        // With no success hook, the bundle is never opened and the node just ends.
        if (succ == null)
        {
            isEnd = true;
            yield break;
        }

        AssetBundle ab = ResourceM.StartDownloadFromLocal(ffile);
        // Same async rule as _Download, but the asset name comes from fullPath, not from a URL.
        if (asyn || (priortity != ResourceCtr.PRIORITY.HIGHT && PhoneCache.processorCount == 1))
        {
            if (!isAtlas)
            {
                var r = ab.LoadAsync(Path.GetFileNameWithoutExtension(fullPath), typeof(UnityEngine.Object));
                while (r != null)
                {
                    if (r.isDone)
                    {
                        break;
                    }
                    yield return null;
                }
                // A missing asset goes to the fail hook; exceptions thrown by the success hook are
                // caught and logged.
                if (r != null && r.asset != null)
                {
                    try
                    {
                        succ(r.asset);
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogError(ex);
                    }
                }
                else if (fail != null)
                {
                    fail(null);
                }
            }
            else
            {
                if (ab.mainAsset != null)
                {
                    try
                    {
                        succ(ab.mainAsset);
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogError(ex);
                    }
                }
                else if (fail != null)
                {
                    fail(null);
                }
            }
        }
        else
        {
            if (ab.mainAsset != null)
            {
                try
                {
                    succ(ab.mainAsset);
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError(ex);
                }
            }
            else if (fail != null)
            {
                fail(null);
            }
        }

        // Every branch that does not return early ends here, so SafeUpdate clears the node on its
        // next pass.
        isEnd = true;

    }
}
