/*
 * Static helpers that turn objects into JSON strings and back using the JsonFx reader and writer.
 * The generic form handles null or empty input, then calls the Type-based form. When the target is
 * a List type, it converts an array result into that list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;
public class JsonSerializer : MonoBehaviour {

	public static T DeserializeFromString<T>(string val) 
	{
		// An empty or null string returns default(T) without parsing, which is null for any class
		// type.
		if (string.IsNullOrEmpty(val))
			return default(T);

		object returnVal = DeserializeFromString(val, typeof(T));


		// If the reader returns an array for a List<> target, its items are copied into a new list
		// of type T so the cast below succeeds.
		if(typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(List<>) && returnVal is Array)
		{
			var collection = (System.Collections.IList) Activator.CreateInstance(typeof(T));
			foreach(var obj in (object[])returnVal)
				collection.Add(obj);
			returnVal = collection;
		}
		return (T)returnVal;
	}
	
	public static object DeserializeFromString(string val, Type type) 
	{
		if (val == null) return null;
		var settings = new JsonReaderSettings();
		settings.TypeHintName = type.ToString();
		settings.AllowNullValueTypes = true;
		settings.AllowUnquotedObjectKeys = false; 
		var reader = new JsonReader(val, settings);
		return reader.Deserialize(type);
	}
	
	public static string SerializeToString(object val)
	{
		if (val == null) return null;
		var sb = new StringBuilder();
		var writer = new JsonWriter(sb);
		writer.Write(val);
		return sb.ToString();
	}
}
