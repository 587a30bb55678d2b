using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace UtilsExtensions
{
	public static class ListExtensions
	{


		/// <summary>
		/// Se usa para convertir un objeto a solo la cadena de caracteres que representa en formato JSON
		/// </summary>
		/// <typeparam name="T">Tipo sobre el que se extienden los métodos</typeparam>
		/// <param name="item"></param>
		/// <returns>String JSON que representa al objeto</returns>
		public static string ToJson<T>(this IList<T> item)
		{
			return JsonConvert.SerializeObject(item);
		}
		
	}
}
