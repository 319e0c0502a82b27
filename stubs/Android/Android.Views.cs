// Stands in for Android.Views, Android.Runtime.ResourceIdManager and AndroidX.AppCompat.Widget.Toolbar: the views that layouts inflate, and the toolbar's menu.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		/// <summary>
		/// Re-bases the ids of library resources onto the app's; the device runs one assembly whose
		/// ids are already final, so there is nothing to move.
		/// </summary>
		public static void UpdateIdValues()
		{
		}
	}
}

namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		public View(Context context)
		{
			Context = context;
		}

		public Context Context { get; }

		public int Id { get; set; }

		public List<View> Children { get; } = new List<View>();

		public View FindViewById(int id)
			=> Id == id ? this : Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
	}

	public interface IMenuItem
	{
		Drawable Icon { get; set; }
	}

	public interface IMenu
	{
		bool HasVisibleItems { get; }
		int Size();
		IMenuItem GetItem(int index);
		IMenuItem Add(string title);
		void Clear();
	}

	/// <summary>
	/// Builds the views of a layout resource from the app's layout file (Resources/layout/NAME.xml,
	/// copied beside its assembly); the layout's and views' ids come from the app's Resource class.
	/// </summary>
	public static class LayoutInflater
	{
		public static View Inflate(Context context, int layoutResId)
		{
			var resource = context.GetType().Assembly.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
			string name = NameOf(resource.GetNestedType("Layout"), layoutResId);
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
			return Build(context, resource.GetNestedType("Id"), XElement.Load(file));
		}

		private static View Build(Context context, Type ids, XElement element)
		{
			var view = element.Name.LocalName == "androidx.appcompat.widget.Toolbar" ? new AndroidX.AppCompat.Widget.Toolbar(context) : new View(context);
			var id = (string)element.Attribute(XName.Get("id", "http://schemas.android.com/apk/res/android"));
			if (id != null)
				view.Id = (int)ids.GetField(id.Substring(id.IndexOf('/') + 1)).GetValue(null);
			view.Children.AddRange(element.Elements().Select(e => Build(context, ids, e)));
			return view;
		}

		private static string NameOf(Type resources, int id)
			=> resources.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => (int)f.GetValue(null) == id).Name;
	}
}

namespace AndroidX.AppCompat.Widget
{
	using Android.Views;

	/// <summary>The activity's action bar; the platform puts the current page's toolbar items in its menu.</summary>
	public class Toolbar : View
	{
		public Toolbar(Context context) : base(context)
		{
		}

		public IMenu Menu { get; } = new ToolbarMenu();

		private sealed class ToolbarMenu : IMenu
		{
			private readonly List<IMenuItem> _items = new List<IMenuItem>();

			public bool HasVisibleItems => _items.Count > 0;

			public int Size() => _items.Count;

			public IMenuItem GetItem(int index)
				=> index >= 0 && index < _items.Count ? _items[index] : throw new Java.Lang.IndexOutOfBoundsException($"Index: {index}, Size: {_items.Count}");

			public IMenuItem Add(string title)
			{
				var item = new MenuItem();
				_items.Add(item);
				return item;
			}

			public void Clear() => _items.Clear();
		}

		private sealed class MenuItem : IMenuItem
		{
			public Drawable Icon { get; set; }
		}
	}
}
