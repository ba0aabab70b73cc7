/*
 * Exposes platform names as static read-only properties that each return a fixed literal.
 */
using UnityEngine;

namespace IxvaTra
{
	public class PlatformType
	{
		public static string Unknow{ get { return "Unknow"; } }

		public static string WeiXin{ get { return "WeiXin"; } } 

		public static string QQ{ get { return "QQ"; } } 

		public static string XinLangWeiBo{ get { return "XinLangWeiBo"; } } 
		
	}
}
