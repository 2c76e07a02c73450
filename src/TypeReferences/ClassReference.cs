/*
 * Holds an assembly name and a type name, and resolves them lazily through ClassProvider. The
 * resolved type and the values derived from it (full name, short name, toolbox image) are cached
 * in fields after their first successful computation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using ZENSANIA.Objects;

namespace TypeReferences
{

	internal class ClassReference
	{
		private string assemblyName;

		private string typeName;

		private Type type;

		private string name;

		private string fullName;

		private Image toolboxImage;

		public ClassReference(string assemblyName, string typeName)
		{
			this.assemblyName = assemblyName;
			this.typeName = typeName;
		}

		public string FullName()
		{
			if (this.fullName == null)
			{
				this.fullName = this.ResolveType().FullName;
			}
			return this.fullName;
		}

		public Type ResolveType()
		{
			if (this.type == null)
			{
				// A null result is stored as null, so an unresolved type is looked up again on
				// every later call.
				this.type = ClassProvider.GetType(this.assemblyName, this.typeName);
			}
			return this.type;
		}

		public string Name
		{
			get
			{
				if (this.name == null)
				{
					if (this.ResolveType() == null)
					{
						// An unresolved type yields a localized placeholder, and that placeholder
						// is cached, so Name does not try resolution again.
						this.name = Localization.ResourceStrings.GetString(20522);
					}
					else
					{
						this.name = this.ResolveType().Name;
					}
				}
				return this.name;
			}
		}

		public virtual Image GetToolboxImage()
		{
			if (this.toolboxImage == null)
			{
				Type type = this.ResolveType();
				if (type == null)
				{
					// Unresolved types borrow the bitmap declared on Component.
					type = typeof(System.ComponentModel.Component);
				}
				ToolboxBitmapAttribute toolboxBitmapAttribute = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(type)[typeof(ToolboxBitmapAttribute)];
				if (toolboxBitmapAttribute != null)
				{
					// The false argument asks for the small image. If no attribute is found, the
					// field stays null and the lookup repeats on the next call.
					this.toolboxImage = toolboxBitmapAttribute.GetImage(type, false);
				}
			}
			return this.toolboxImage;
		}

		public override string ToString()
		{
			return this.typeName;
		}
	}
}
