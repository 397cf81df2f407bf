/*
 * Managed wrappers over a native packing library loaded by the name in PACKDLLNAME. The library
 * builds packages, builds patches from two directories or two packages, expands packages, and
 * applies patches to packages, directories or in-memory data. Overloads that take path lists copy
 * each path into unmanaged ANSI memory and pass the pointer array with its count. Overloads that
 * take a progress delegate turn it into a native function pointer, or pass a zero pointer when
 * none is given, and keep the delegate reachable until the native call returns.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;

public class importer
{
	/// <summary>
	/// Signature of the progress callback: a file name and two counts, cur and total.
	/// </summary>
	public delegate void ProgressCallbackDelegate(string filename, int cur, int total); 
	public const string PACKDLLNAME = "zalsazo_pack_lib";
	/// <summary>
	/// Holds the delegate registered by SetProgressCallbackFunc so it stays reachable after that
	/// method returns.
	/// </summary>
	private static ProgressCallbackDelegate s_progressCB;

	/// <summary>
	/// Raw entry points. Each IntPtr[] argument is an array of pointers to null-terminated ANSI
	/// strings, built by the overloads below.
	/// </summary>
	[DllImport(PACKDLLNAME)]
	public static extern int CreatePackage(IntPtr[] files, int number, string package, string root, int compress);

	[DllImport(PACKDLLNAME)]
	public static extern int ExpandPackage(string package, string expandPath, IntPtr progressCB); 

	[DllImport(PACKDLLNAME)]
	public static extern int CreatePatchFromDiffDir(string oldDir, string dir, IntPtr[] includelist, int inlcludeNum, string patch, string root);

	[DllImport(PACKDLLNAME)]
	public static extern int CreatePatchFromDiffPatch(string pkg0, string pkg1, string patch);

	[DllImport(PACKDLLNAME)]
	public static extern int ApplyPatchToPackage(string patch, string package, IntPtr progressCB);

	[DllImport(PACKDLLNAME)]
	public static extern int ApplyPatchToFile(string patch, string dir, IntPtr progressCB);

    [DllImport(PACKDLLNAME)]
    public static extern int ApplyPatchToFileFromBytes(byte[] data, int dataSize, string dir, IntPtr progressCB);



    [DllImport(PACKDLLNAME)]
    public static extern int ExpandPackageFromBytes(byte[] data, int dataSize, string dir);



	[DllImport(PACKDLLNAME)]
	public static extern void SetProgressCallbackFunc(IntPtr progressCB);	
	[DllImport(PACKDLLNAME)]
	public static extern int GetProgressing();



	

	/// <summary>
	/// 创建一个包.
	/// </summary>
	/// <returns>The package.</returns>
	/// <param name="fileList">需要打包的文件/目录列表,格式为path/filename.ext</param>
	/// <param name="package">生成包的文件名.</param>
	/// <param name="root">path前缀.</param>
	/// <param name="compress">压缩级别0-9.</param>
	public static int CreatePackage(List<string> fileList, string package, string root, int compress=8)
	{
		// Marshal.StringToHGlobalAnsi copies each path into unmanaged memory; pf keeps the
		// pointers in list order, and num tells the native side how many to read.
		int num = fileList.Count;
		IntPtr[] pf = new IntPtr[num];

		int i = 0;
		for(; i<num; i++) {
			pf[i] = Marshal.StringToHGlobalAnsi(fileList[i]);	
		}

		return CreatePackage(pf, num, package, root, compress);
	}

	/// <summary>
	/// Array form of the overload above, with the same default compression of 8.
	/// </summary>
	public static int CreatePackage(string[] fileList, string package, string root, int compress=8)
	{
		int num = fileList.Length;
		IntPtr[] pf = new IntPtr[num];
		
		int i = 0;
		for(; i<num; i++) {
			pf[i] = Marshal.StringToHGlobalAnsi(fileList[i]);	
		}
		
		return CreatePackage(pf, num, package, root, compress);
	}

	public static int CreatePatchFromDiffDir(string oldDir, string dir, List<string> fileList, string patch, string root)
	{
		int num = fileList.Count;
		IntPtr[] pf = new IntPtr[num];
		
		int i = 0;
		for(; i<num; i++) {
			pf[i] = Marshal.StringToHGlobalAnsi(fileList[i]);	
		}

		// Both directories become absolute paths, resolved against the process working directory;
		// patch and root pass through as given.
		return CreatePatchFromDiffDir(Path.GetFullPath(oldDir), Path.GetFullPath(dir), pf, num, patch, root);
	}

	public static int CreatePatchFromDiffDir(string oldDir, string dir, string[] fileList, string patch, string root)
	{
		int num = fileList.Length;
		IntPtr[] pf = new IntPtr[num];
		
		int i = 0;
		for(; i<num; i++) {
			pf[i] = Marshal.StringToHGlobalAnsi(fileList[i]);	
		}
		
		return CreatePatchFromDiffDir(Path.GetFullPath(oldDir), Path.GetFullPath(dir), pf, num, patch, root);
	}

	
	/// <summary>
	/// 解压到达一个包到目录
	/// </summary>
	/// <returns>0-成功间,其他为失败</returns>
	/// <param name="package">需要解压的包文件名</param>
	/// <param name="expandPath">解压的目录.</param>
	public static int ExpandPackage(string package, string expandPath, ProgressCallbackDelegate progressCB=null)
	{
		IntPtr pf = new IntPtr(0);
		ProgressCallbackDelegate cb = null;
		if( progressCB!=null ) {
			// The delegate that gets marshalled is this new wrapper around progressCB.Invoke, so
			// cb is the object that must stay reachable.
			cb = new ProgressCallbackDelegate(progressCB.Invoke);
			pf = Marshal.GetFunctionPointerForDelegate( cb );
		}
	
		int ret = ExpandPackage(package, expandPath, pf);
		// Keeps cb alive until ExpandPackage has returned; otherwise the garbage collector could
		// reclaim it while native code still calls through pf.
		GC.KeepAlive(cb);
		return ret;
	}

	/// <summary>
	/// 升级一个包
	/// </summary>
	/// <returns>0-成功间,其他为失败</returns>
	/// <param name="patch">补丁文件名.</param>
	/// <param name="package">包文件名.</param>
	public static int ApplyPatchToPackage(string patch, string package, ProgressCallbackDelegate progressCB=null)
	{
		IntPtr pf = new IntPtr(0);
		ProgressCallbackDelegate cb = null;
		if( progressCB!=null ) {
			cb = new ProgressCallbackDelegate(progressCB.Invoke);
			pf = Marshal.GetFunctionPointerForDelegate( cb );
		}
		
		int ret = ApplyPatchToPackage(patch, package, pf);
		GC.KeepAlive(cb);
		return ret;
	}

	/// <summary>
	/// 更新一个目录
	/// </summary>
	/// <returns>0-成功间,其他为失败</returns>
	/// <param name="patch">补丁文件名.</param>
	/// <param name="dir">需要更新的目录.</param>
	public static int ApplyPatchToFile(string patch, string dir, ProgressCallbackDelegate progressCB=null)
	{
		IntPtr pf = new IntPtr(0);
		ProgressCallbackDelegate cb = null;
		if( progressCB!=null ) {
			cb = new ProgressCallbackDelegate(progressCB.Invoke);
			pf = Marshal.GetFunctionPointerForDelegate( cb );
		}
	
		int ret = ApplyPatchToFile(patch, dir, pf);
		GC.KeepAlive(cb);
		return ret;
	}
	/// <summary>
	/// 更新一个目录
	/// </summary>
	/// <returns>0-成功间,其他为失败</returns>
	/// <param name="data">补丁数据.</param>
	/// <param name="dataSize">补丁数据长度.</param>
	/// <param name="dir">需要更新的目录.</param>
	public static int ApplyPatchToFileFromBytes(byte[] data, int dataSize, string dir, ProgressCallbackDelegate progressCB = null)
	{
		IntPtr pf = new IntPtr(0);
		ProgressCallbackDelegate cb = null;
		if (progressCB != null)
		{
			cb = new ProgressCallbackDelegate(progressCB.Invoke);
			pf = Marshal.GetFunctionPointerForDelegate(cb);
		}

		int ret = ApplyPatchToFileFromBytes(data, dataSize, dir, pf);
		GC.KeepAlive(cb);
		return ret;
	}



    
    public static void SetProgressCallbackFunc(ProgressCallbackDelegate progressCB) {
		IntPtr pf = new IntPtr(0);
		ProgressCallbackDelegate cb = null;
		if( progressCB!=null ) {
			cb = new ProgressCallbackDelegate(progressCB.Invoke);
			pf = Marshal.GetFunctionPointerForDelegate( cb );
		}
		
		SetProgressCallbackFunc(pf);
		// The delegate is stored in s_progressCB instead of being kept alive only for one call, so
		// it lasts as long as the registration. Passing null registers a zero pointer and drops
		// the stored delegate.
		s_progressCB = cb;
	}
	
}
