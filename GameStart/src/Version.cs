/*
 * Holds a version number of up to five integer parts parsed from a dotted string, plus the MD5 and
 * byte length of its patch archive. Comparison goes part by part from the first, and ToString
 * drops the fifth part when it is zero.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Linq;
using System;

namespace GameStart
{
	/* 版本号由数字组成，采用4位小数点的方式分开，分别表示告知、特性、修复、内容、资源
	 * 告知（规划支持）
	 * 特性（规划支持）
	 * 修复 (分支渠道变动，可能会采用分支出去(如0-1-1 的方式))
	 * 内容 (策划修改配置、关卡数据、增加新内容)
	 * 资源 (美术修改资源)
	 */
	public class Version
	{
		public Version(string ver_str)
		{
			_length = 0;
			_md5 = string.Empty;
			_v1 = _v2 = _v3 = _v4 = _v5 = 0;
			string []versions = ver_str.Split('.');
			if (versions.Count() > 0) { _v1 = Int32.Parse(versions[0]); }
			if (versions.Count() > 1) { _v2 = Int32.Parse(versions[1]); }
			if (versions.Count() > 2) { _v3 = Int32.Parse(versions[2]); }
			if (versions.Count() > 3) { _v4 = Int32.Parse(versions[3]); }
			if (versions.Count() > 4) { _v5 = Int32.Parse(versions[4]); }
		}
	
		public int v1() { return _v1; }
		public int v2() { return _v2; }
		public int v3() { return _v3; }
		public int v4() { return _v4; }
		public int v5() { return _v5; }

		public bool isOlderThan(Version v)
		{
			if (_v1 != v.v1()) return _v1 < v.v1(); 
			if (_v2 != v.v2()) return _v2 < v.v2(); 
			if (_v3 != v.v3()) return _v3 < v.v3(); 
			if (_v4 != v.v4()) return _v4 < v.v4(); 
			return _v5 < v.v5();
		}

		public bool isEqual(Version v)
		{
			return _v1 == v.v1() && _v2 == v.v2() && _v3 == v.v3() && _v4 == v.v4() && _v5 == v.v5();
		}

		public override string ToString()
		{
			System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
			list.Add(_v1);
			list.Add(_v2);
			list.Add(_v3);
			list.Add(_v4);
			if (_v5 > 0)
			{
				list.Add(_v5);
			}
			
			string str = string.Empty;
			string s = string.Empty;
			for (int i = 0; i < list.Count; i++)
			{
				s = s + str + list[i].ToString();
				str = ".";
			}
			return s;
		}

		public void setMD5(string md5) { _md5 = md5; }
		public string getMd5() { return _md5; }
		public void setLength(int len) { _length = len; }
		public int getLength() { return _length; }
			
		private int _length;
		private string _md5;
		private int _v1;
		private int _v2;
		private int _v3;
		private int _v4;
		private int _v5;
	}
}
