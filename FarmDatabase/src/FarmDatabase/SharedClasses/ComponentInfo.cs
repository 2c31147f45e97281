/*
 * Serializable id and name pair for a component; instances sort by id ascending and ignore the
 * name, so two entries sharing an id compare as equal whatever their names.
 */
using System;

namespace FarmDatabase.SharedClasses
{
	/// <summary>
	/// Summary description for ComponentInfo.
	/// </summary>

	[Serializable]
	public class ComponentInfo : IComparable
	{
		private int id;
		private string name;

		public ComponentInfo(int id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public int Id
		{
			get 
			{
				return id;
			}
			set 
			{
				id = value;
			}
		}

		public string Name
		{
			get 
			{
				return name;
			}
			set 
			{
				name = value;
			}
		}

		public int CompareTo(Object obj) 
		{
			return id.CompareTo(((ComponentInfo)obj).Id);
		}
	}
}
