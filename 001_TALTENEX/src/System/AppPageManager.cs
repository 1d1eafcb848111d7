/*
 * Maps page types found by reflection to their PageAttribute and looks them up by menu page name,
 * through one shared instance. Initialize must run first, since only it creates the mapping list,
 * and it keeps every type that carries exactly one PageAttribute. PageNames reads each attribute's
 * MenuPageName, while GetPageType matches against its MenuPageNames. The nested request classes
 * carry a page name, a fresh identifier, a presentation mode and, optionally, a payload or an edit
 * callback.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.UI;
using System.Reflection;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL.Notification;

namespace System
{
	/// <summary>
	/// Represents the system page manager
	/// </summary>
	public class AppPageManager
	{
		#region Fields

		/// <summary>
		/// Contains the registered pages
		/// </summary>
		private List<TypeAttributeMapping<object, PageAttribute>> _pageAttributeMappings;

		/// <summary>
		/// Created on the first SharedInstance access and never replaced afterwards, so all callers
		/// share one set of mappings.
		/// </summary>
		private static AppPageManager instance;

		#endregion

		#region Properties

		/// <summary>
		/// Returns the list of registered pages in array
		/// </summary>
		public string[] PageNames
		{
			get
			{
				// Names follow the mapping order, with one entry per registered page.
				List<string> names = new List<string>(); 
				this._pageAttributeMappings.ForEach(
					x =>
				{
					var page = x.Attribute;
					names.Add(page.MenuPageName);
				});

				return names.ToArray();
			}
		}

        #endregion

        #region Events

        #endregion

        #region  Constructors

        #endregion

        #region  Methods

        private static AppPageManager GetInstance()
		{
			if (instance == null)
			{
				instance = new AppPageManager();
			}

			return instance;
		}

		/// <summary>
		/// Gets the shared AppPageManager instance. 
		/// </summary>
		public static AppPageManager SharedInstance
		{
			get
			{
				return GetInstance();
			}
		}

		/// <summary>
		/// Initializes the page manager by aggregrating pages with PageAttribute applied
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		public bool Initialize(Assembly assembly)
		{
			try
			{
				// The scan is lazy and runs only when the sequence is enumerated below, so an
				// exception from GetTypes, or from a type with several PageAttributes, lands in
				// this try and the method returns false.
				var typeAttributes = GetPagesWithPageAttribute(assembly);
				// A new list replaces any earlier one, so a second Initialize call drops the
				// previous pages instead of merging them.
				this._pageAttributeMappings = new List<TypeAttributeMapping<object, PageAttribute>>();
				typeAttributes.ForEach(x => this._pageAttributeMappings.Add(new TypeAttributeMapping<object, PageAttribute>
				{
					Type = x.Item1,
					Attribute = x.Item2
				}));

				return true;
			}
			catch
			{
				// Could not initialize page type mappings..
				return false;
			}

		}

		/// <summary>
		/// Gets the pages with PageAttribute applied.
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <returns></returns>
		private static IEnumerable<Tuple<Type, PageAttribute>> GetPagesWithPageAttribute(Assembly assembly)
		{
			var types = assembly.GetTypes();

			foreach (var type in types)
			{
				var attributes = Attribute.GetCustomAttributes(type, typeof(PageAttribute));
				// SingleOrDefault gives null for a type without the attribute and throws for a
				// type that carries more than one.
				PageAttribute ssAttribute = attributes.SingleOrDefault() as PageAttribute;

				if (ssAttribute != null)
				{
					yield return Tuple.Create(type, ssAttribute);
				}
			}
		}

		/// <summary>
		/// Gets the Type of the page.
		/// </summary>
		/// <param name="pageName">The page name.</param>
		/// <returns>The Type of the page, or null if it could not be found</returns>
		public Type GetPageType(string pageName)
		{
			try
			{
				// At most one mapping may list the name, because two matches throw and the catch
				// returns null, just as for an unknown name; calling this before Initialize also
				// ends in the catch.
				var typeAttribute = this._pageAttributeMappings.SingleOrDefault
				(
					x => x.Attribute.MenuPageNames.Contains(pageName)
				);
				return typeAttribute != null ? (Type)typeAttribute.Type : null;
			}
			catch
			{
				// Could not get page type by supplied pageName
				return null;
			}
		}

		#endregion

		#region  Nested Classes
		/// <summary>
		/// PageName and PresentationMode are set only by the constructors, so they stay fixed for
		/// the life of the request.
		/// </summary>
		public class PageRequest
		{
			public string Identifier { get; set; }
			public string PageName { get; private set; }
			public string PageTitle { get; set; }
			public string PageSubtitle { get; set; }
			public PageMode PageMode { get; set; }
			public string ChildPageIdentifier { get; set; }
			public string SegmentIdentifier { get; set; }
			public bool AllowUpdate { get; set; }
			public SSDeepLink DeepLink { get; set; }
			public NavigationIdentifier NavigationID { get; set; }
			public PagePresentationMode PresentationMode { get; private set; }
			public AlreTor.BLL.RxUI.RxViewInteractionConfiguration ViewInteraction { get; set; }

			public bool AnimatedPageTransition { get; set; } = true;

			/// <summary>
			/// Defaults to Push, e.g. new PageRequest("x") gets PresentationMode Push, a new GUID
			/// Identifier and animated transitions.
			/// </summary>
			public PageRequest(string pageName) : this(pageName, PagePresentationMode.Push)
			{
			}

			public PageRequest(string pageName, AlreTor.BLL.RxUI.RxViewInteractionConfiguration viewInteraction) : this(pageName, PagePresentationMode.Push, viewInteraction)
			{
			}

			public PageRequest(string pageName, PagePresentationMode presentationMode)
			{
				// Each request gets its own GUID string, so two requests for the same page still
				// have different Identifiers.
				this.Identifier = Guid.NewGuid().ToString();
				this.PageName = pageName;
				this.PresentationMode = presentationMode;
			}

			public PageRequest(string pageName, PagePresentationMode presentationMode, AlreTor.BLL.RxUI.RxViewInteractionConfiguration viewInteraction)
			{
				this.Identifier = Guid.NewGuid().ToString();
				this.PageName = pageName;
				this.PresentationMode = presentationMode;
				this.ViewInteraction = viewInteraction;
			}
		}

		/// <summary>
		/// Adds a typed payload, which stays at default(T) when a constructor without a payload is
		/// used.
		/// </summary>
		public class PageRequest<T> : PageRequest
		{
			public T Payload { get; set; }

			public PageRequest(string pageName) : base(pageName, PagePresentationMode.Push)
			{
			}

			public PageRequest(string pageName, PagePresentationMode presentationMode) : base(pageName, presentationMode)
			{
			}

			public PageRequest(string pageName, T payload) : base(pageName, PagePresentationMode.Push)
			{
				this.Payload = payload;
			}

			public PageRequest(string pageName, T payload, PagePresentationMode presentationMode) : base(pageName, presentationMode)
			{
				this.Payload = payload;
			}
		}

		/// <summary>
		/// Lets the caller supply an EditFinished callback and ask for a page refresh once editing
		/// ends.
		/// </summary>
		public class EditPageRequest : PageRequest
		{
			public Action EditFinished { get; set; }
			public bool RefreshPageOnEditFinished { get; set; }

			public EditPageRequest(string pageName) : base(pageName, PagePresentationMode.Push)
			{
			}

			public EditPageRequest(string pageName, PagePresentationMode presentationMode) : base(pageName, presentationMode)
			{
			}
		}

		public class EditPageRequest<T> : EditPageRequest
		{
			public T Payload { get; set; }

			public EditPageRequest(string pageName) : base(pageName, PagePresentationMode.Push)
			{
			}

			public EditPageRequest(string pageName, PagePresentationMode presentationMode) : base(pageName, presentationMode)
			{
			}

			public EditPageRequest(string pageName, T payload) : base(pageName, PagePresentationMode.Push)
			{
				this.Payload = payload;
			}

			public EditPageRequest(string pageName, T payload, PagePresentationMode presentationMode) : base(pageName, presentationMode)
			{
				this.Payload = payload;
			}
		}
		#endregion
	}
}
