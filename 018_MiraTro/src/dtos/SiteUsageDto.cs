/*
 * Holds one set of site usage values: three text values (format, language, unit) and eleven
 * whole-number counts, most in pairs named All and Last. The class has no logic of its own;
 * callers set each property and read it back.
 */
using System;


namespace MiraTro.dtos
{
    /// <summary>
    /// The attribute allows runtime serializers to write out the private fields below. With no
    /// access modifier the class is internal, so only code in the same assembly can use it.
    /// </summary>
    [Serializable]
    class SiteUsageDto
    {
#region Fields
        /// <summary>
        /// Until assigned, the string fields stay null and the int fields stay 0.
        /// </summary>
        private string _format;
	private string _language;
	private int _days;
	private int _itemsAll;
	private int _itemsLast;
	private int _listsAll;
	private int _listsLast;
	private int _pagesAll;
	private int _pagesLast;
	private string _unit;
	private int _usersAll;
	private int _usersLast;
	private int _sitesAll;
	private int _sitesLast; 
#endregion



#region Properties

		/// <summary>
		/// Each property reads or writes its field directly with no checks, so null, empty or
		/// negative values are kept exactly as given.
		/// </summary>
		public string Format 
		{
			get 
			{
				return this._format;
			}
			set 
			{
				this._format = value;
			}
		} 
		
		public string Language 
		{
			get 
			{
				return this._language;
			}
			set 
			{
				this._language = value;
			}
		} 
		
		public int Days 
		{
			get 
			{
				return this._days;
			}
			set 
			{
				this._days = value;
			}
		} 
		
		public int ItemsAll 
		{
			get 
			{
				return this._itemsAll;
			}
			set 
			{
				this._itemsAll = value;
			}
		} 
		
		public int ItemsLast 
		{
			get 
			{
				return this._itemsLast;
			}
			set 
			{
				this._itemsLast = value;
			}
		} 
		
		public int ListsAll 
		{
			get 
			{
				return this._listsAll;
			}
			set 
			{
				this._listsAll = value;
			}
		} 
		
		public int ListsLast 
		{
			get 
			{
				return this._listsLast;
			}
			set 
			{
				this._listsLast = value;
			}
		} 
		
		public int PagesAll 
		{
			get 
			{
				return this._pagesAll;
			}
			set 
			{
				this._pagesAll = value;
			}
		} 
		
		public int PagesLast 
		{
			get 
			{
				return this._pagesLast;
			}
			set 
			{
				this._pagesLast = value;
			}
		} 
		
		public string Unit 
		{
			get 
			{
				return this._unit;
			}
			set 
			{
				this._unit = value;
			}
		} 
		
		public int UsersAll 
		{
			get 
			{
				return this._usersAll;
			}
			set 
			{
				this._usersAll = value;
			}
		} 
		
		public int UsersLast 
		{
			get 
			{
				return this._usersLast;
			}
			set 
			{
				this._usersLast = value;
			}
		} 
		
		public int SitesAll 
		{
			get 
			{
				return this._sitesAll;
			}
			set 
			{
				this._sitesAll = value;
			}
		} 
		
		public int SitesLast 
		{
			get 
			{
				return this._sitesLast;
			}
			set 
			{
				this._sitesLast = value;
			}
		} 
#endregion
    }
}
