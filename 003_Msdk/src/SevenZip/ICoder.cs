/*
 * Coder interfaces in the style of the 7-Zip SDK: they report progress as input and output sizes,
 * and they set or write coder properties.
 */
namespace SevenZip
{
	using System;

	public interface ICodeProgress 
	{
		void SetProgress(Int64 inSize, Int64 outSize);
	};

	public interface ISetCoderProperties
	{
		void SetCoderProperties(SevenZip.CoderPropID[] propIDs, object[] properties);
	}
	
	public interface ISetDecoderProperties
	{
		void SetDecoderProperties(byte[] properties);
	}

	public interface IWriteCoderProperties
	{
		void WriteCoderProperties(System.IO.Stream outStream);
	}
}
