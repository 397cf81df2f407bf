/*
 * A singleton wrapper around one ProtoSerializer instance that writes an object to a stream and
 * reads an object back as the requested class type.
 */
using UnityEngine;
using ProtoBuf;
using System.IO;
using BundleData;

public class ProtoSerializerMgr : Singleton<ProtoSerializerMgr>
{
    private ProtoSerializer m_protoSerializerDll = new ProtoSerializer();

    public void Serializer<T>(Stream _stream,T t) where T: class
    {
        m_protoSerializerDll.Serialize(_stream,t);        
    }

    public T Deserialize<T>(Stream _stream) where T : class
    {
        // The as cast yields null when the deserialized object is not a T.
        var ss = m_protoSerializerDll.Deserialize(_stream, null,typeof(T)) as T;
        return ss;
    }
}
