/*
 * Stores a string on disk as UTF-8 bytes wrapped in a BinaryFormatter stream, and reads it back.
 * WriteBinaryData replaces any existing file with the serialized byte array.
 * LoadFromBinaryToString reverses that through a binder that admits only byte arrays, and returns
 * an empty string when the file is absent.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

public class ELVOVEXBinaryDataHelper
{
	private sealed class ByteArrayOnlyBinder : SerializationBinder
	{
		/// <summary>
		/// Deserialize asks this for each type named in the stream; anything other than byte[]
		/// throws SerializationException, which escapes LoadFromBinaryToString to its caller.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == typeof(byte[]).FullName) {
				return typeof(byte[]);
			}
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}

	public static byte[] GetUtf8Bytes(string string_data)
	{
		// UTF-8 keeps non-ASCII text, and reads older ASCII files the same.
		return Encoding.UTF8.GetBytes(string_data);
	}

	public static void WriteBinaryData(string path, string Data)
	{
		
		if(File.Exists(path)){
			File.Delete(path);
		}

		var bytes 	= GetUtf8Bytes(Data);
		BinaryFormatter bf		= new BinaryFormatter();  
        FileStream file			= System.IO.File.Create(path); 
		bf.Serialize(file, bytes);
		file.Close();

	}

	public static string LoadFromBinaryToString(string path)
	{

		// Callers treat this empty string as "no saved data yet".
		if (!File.Exists(path)){
			return string.Empty;
		}
		var binaryFormatter = new BinaryFormatter();
		binaryFormatter.Binder = new ByteArrayOnlyBinder();
		byte[] Data_binary;
		// Closed even when Deserialize throws, so the file can be read or written again.
		using (FileStream file 		= File.Open(path, FileMode.Open)) {
			Data_binary 				= (byte[]) binaryFormatter.Deserialize(file);
		}
		return Encoding.UTF8.GetString(Data_binary);

	}



}
