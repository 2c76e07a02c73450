/*
 * Launches a workflow's user interface. The definition's stored type name is resolved through
 * ClassProvider and the result is dispatched in one of two ways. WinForms or WPF controls are
 * shown modally in a ControlHostForm over the application shell. Any other type is instantiated
 * and started as an add-in, either through IAddIn.Start or through a public method marked as the
 * start method. OpenInstance follows the same path as StartFlow but also passes an existing
 * instance id, and the Helpers region wraps object-typed casts around framework calls.
 */
using Localization;
using AddInHost;
using System;
using System.Reflection;
using System.Windows.Forms;
using ZENSANIA.BPM.Entities;
using ZENSANIA.Data.ORM;
using ZENSANIA.Objects;
using ZENSANIA.Modularization;
using ZENSANIA.Sessions;
using ZENSANIA.Workflow;

namespace Windowing
{
	internal class WorkflowHelper
	{
		/// <summary>
		/// Refresh runs first so that MType and Module reflect the stored definition. An
		/// unresolvable type is reported by a message box, while a missing application instance
		/// ends the call without any message.
		/// </summary>
		internal static void StartFlow(WFDefine define)
		{
			define.Refresh();
			Type type = ClassProvider.GetType(define.MType);
			if (type == null)
			{
				MessageBox.Show(string.Format(ResourceStrings.GetString(3858), define.Module), ResourceStrings.GetString(3896), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (ZENSANIA.Application.Instance == null)
			{
				return;
			}

			Form form = (ZENSANIA.Application.Instance as ZENSANIA.Windows.IApplication).Shell;
			// Both control kinds share one host. A new flow has no instance yet, so it opens
			// editable with Guid.Empty, and ShowDialog blocks until the user closes it.
			if (typeof(Control).IsAssignableFrom(type) || typeof(System.Windows.Controls.Control).IsAssignableFrom(type))
			{
				object p = Activator.CreateInstance(type);
				ControlHostForm hostForm = new ControlHostForm(p, true, Guid.Empty);
				hostForm.ShowDialog(form);
				return;
			}

			StartAddIn(Activator.CreateInstance(type));
		}

		/// <summary>
		/// Only FlowID is copied into a fresh WFDefine, and Refresh loads the remaining fields
		/// before MType is read.
		/// </summary>
		internal static void OpenInstance(WFInstance instance, bool editable)
		{
			WFDefine define = new WFDefine();
			define.FlowID = instance.FlowID;
			define.Refresh();

			Type type = GetTypeByName(define.MType);
			if (type == null)
			{
				ShowMessage(FormatText(ResourceStrings.GetString(3904), define.Module), ResourceStrings.GetString(3942), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if (ZENSANIA.Application.Instance == null)
			{
				return;
			}

			Form form = (ZENSANIA.Application.Instance as ZENSANIA.Windows.IApplication).Shell;
			if (typeof(Control).IsAssignableFrom(type) || typeof(System.Windows.Controls.Control).IsAssignableFrom(type))
			{
				object p = Activator.CreateInstance(type);
				// The instance ID must be in GUID text form, because the Guid constructor throws
				// FormatException otherwise.
				ControlHostForm hostForm = new ControlHostForm(p, editable, new Guid((string)GetInstanceId(instance)));
				hostForm.ShowDialog(form);
				return;
			}

			// Non-visual forms receive the instance id through a marked property and are then
			// started.
			object addIn = CreateInstance(type);
			SetInstanceId(addIn, editable, new Guid(instance.ID));
			StartAddIn(addIn);
		}

		/// <summary>
		/// The shell stays null when no application instance exists. An IAddIn receives its
		/// arguments in this order: shell, client, then session.
		/// </summary>
		internal static void StartAddIn(object addIn)
		{
			Form form = null;
			if (GetApplicationInstance() != null)
			{
				form = (GetApplicationInstance() as ZENSANIA.Windows.IApplication).Shell;
			}

			if (addIn is IAddIn)
			{
				((IAddIn)addIn).Start(new object[]
				{
					form,
					GetClient(GetSession(GetApplicationInstance())),
					GetSession(ZENSANIA.Application.Instance)
				});
				return;
			}

			// A plain object is started by invoking its marked method with no arguments. If no
			// method is marked, nothing happens.
			MethodInfo methodInfo = FindModuleStartMethod(addIn);
			if (methodInfo != null)
			{
				methodInfo.Invoke(addIn, new object[0]);
			}
		}

		/// <summary>
		/// The first public property that carries WorkflowInstanceIdAttribute receives the Guid.
		/// Without such a property the call does nothing, and a property that cannot accept a Guid
		/// makes SetValue throw ArgumentException.
		/// </summary>
		internal static void SetInstanceId(object target, bool editable, Guid instanceId)
		{
			Type type = target.GetType();
			PropertyInfo propertyInfo = null;

			foreach (PropertyInfo property in type.GetProperties())
			{
				WorkflowInstanceIdAttribute workflowInstanceIdAttribute = GetCustomAttribute(property, typeof(WorkflowInstanceIdAttribute)) as WorkflowInstanceIdAttribute;
				if (workflowInstanceIdAttribute != null)
				{
					propertyInfo = property;
					break;
				}
			}

			if (propertyInfo != null)
			{
				propertyInfo.SetValue(target, instanceId, new object[0]);
			}
		}

		/// <summary>
		/// Each public method, including inherited ones, is checked for ModuleStartAttribute before
		/// AddInStartAttribute, and the first method with either attribute wins. GetMethods does
		/// not promise any order, so a type with several marked methods has no fixed winner.
		/// </summary>
		internal static MethodInfo FindModuleStartMethod(object target)
		{
			MethodInfo[] methods = target.GetType().GetMethods();
			foreach (MethodInfo methodInfo in methods)
			{
				ModuleStartAttribute moduleStartAttribute = Attribute.GetCustomAttribute(methodInfo, typeof(ModuleStartAttribute)) as ModuleStartAttribute;
				if (moduleStartAttribute != null)
				{
					return methodInfo;
				}

				AddInStartAttribute addInStartAttribute = Attribute.GetCustomAttribute(methodInfo, typeof(AddInStartAttribute)) as AddInStartAttribute;
				if (addInStartAttribute != null)
				{
					return methodInfo;
				}
			}
			return null;
		}

		#region Helpers

		/// <summary>
		/// These wrappers take object and cast inside, so an argument of the wrong runtime type
		/// throws InvalidCastException.
		/// </summary>
		internal static bool IsSameType(Type first, Type second)
		{
			return first == second;
		}
		internal static object GetModuleName(object define)
		{
			return ((WFDefine)define).Module;
		}
		/// <summary>
		/// For example, FormatText("Flow {0}", "Orders") returns "Flow Orders".
		/// </summary>
		internal static object FormatText(object format, object arg)
		{
			return string.Format((string)format, arg);
		}
		internal static Type GetTypeByName(object typeName)
		{
			return ClassProvider.GetType((string)typeName);
		}
		internal static DialogResult ShowMessage(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			return MessageBox.Show((string)text, (string)caption, buttons, icon);
		}
		internal static object GetInstanceId(object instance)
		{
			return ((WFInstance)instance).ID;
		}
		internal static object CreateInstance(Type type)
		{
			return Activator.CreateInstance(type);
		}
		internal static object GetApplicationInstance()
		{
			return ZENSANIA.Application.Instance;
		}
		internal static object GetSession(object application)
		{
			return ((ZENSANIA.Modularization.IApplication)application).Session;
		}
		internal static object GetClient(object session)
		{
			return ((ISession)session).Client;
		}
		internal static bool IsNotSameMethod(object first, object second)
		{
			return (MethodInfo)first != (MethodInfo)second;
		}
		internal static object InvokeMethod(object method, object target, object args)
		{
			return ((MethodBase)method).Invoke(target, (object[])args);
		}
		internal static object GetCustomAttribute(object member, Type attributeType)
		{
			return Attribute.GetCustomAttribute((MemberInfo)member, attributeType);
		}
		internal static bool AreEqual(object first, object second)
		{
			// The static object.Equals returns true when both arguments are null and otherwise
			// calls first.Equals(second).
			return Equals(first, second);
		}
		internal static bool IsNotSameProperty(object first, object second)
		{
			return (PropertyInfo)first != (PropertyInfo)second;
		}
		internal static object GetAddInDescription(object addIn)
		{
			return ((IAddIn)addIn).Description;
		}
		internal static object GetAttributeDescription(object attribute)
		{
			return ((AddInAttribute)attribute).Description;
		}

		#endregion
	}
}
