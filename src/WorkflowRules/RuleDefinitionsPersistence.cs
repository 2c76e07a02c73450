/*
 * Loads and saves the workflow rule definitions attached to the activity open in
 * WorkflowDefinitionEditor. Reading returns the value already stored on the activity's
 * RuleDefinitionsProperty if there is one. Otherwise it deserializes workflow markup from a file
 * beside the designer's file or, without a file name, from the design site's resource text, and
 * attaches the result. Writing serializes the attached value back to the same kind of target, and
 * both directions need a WorkflowDesignerLoader service.
 */
using System;
using System.IO;
using System.Text;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;
using Session;

namespace WorkflowRules
{

	internal class RuleDefinitionsPersistence
	{
		internal static RuleDefinitions LoadRuleDefinitions(IServiceProvider serviceProvider)
		{
			// May return null when no loader exists, or when there is neither a file name nor a
			// design site, because that null is what gets attached.
			return RuleDefinitionsPersistence.ReadRuleDefinitions(serviceProvider, WorkflowDefinitionEditor.GetInstance().GetActivity());
		}

		/// <summary>
		/// Returns the rules already attached to the activity; otherwise loads them from the rules
		/// file or the design site, then attaches the result unless the rules file failed to read.
		/// </summary>
		private static RuleDefinitions ReadRuleDefinitions(IServiceProvider serviceProvider, DependencyObject activity)
		{
			RuleDefinitions ruleDefinitions = (RuleDefinitions)activity.GetValue(RuleDefinitions.RuleDefinitionsProperty);
			if (ruleDefinitions != null)
			{
				return ruleDefinitions;
			}
			WorkflowDesignerLoader workflowDesignerLoader = (WorkflowDesignerLoader)serviceProvider.GetService(typeof(WorkflowDesignerLoader));
			if (workflowDesignerLoader != null)
			{
				if (!string.IsNullOrEmpty(workflowDesignerLoader.FileName))
				{
					// The rules path is the designer file's directory and its name without
					// extension, followed by a localized suffix.
					string path = Path.Combine(Path.GetDirectoryName(workflowDesignerLoader.FileName), Path.GetFileNameWithoutExtension(workflowDesignerLoader.FileName));
					path += Localization.ResourceStrings.GetString(20550);
					try
					{
						using (TextReader fileReader = workflowDesignerLoader.GetFileReader(path))
						{
							if (fileReader != null)
							{
								using (XmlReader xmlReader = XmlReader.Create(fileReader))
								{
									// The as cast gives null if the markup's root is not
									// RuleDefinitions, and that null is then attached.
									ruleDefinitions = (new WorkflowMarkupSerializer().Deserialize(xmlReader) as RuleDefinitions);
								}
							}
							else
							{
								// A null reader from the loader gives a fresh empty rule set, and
								// that set is attached.
								ruleDefinitions = new RuleDefinitions();
							}
						}
					}
					catch (Exception)
					{
						// A read or parse failure gives an empty rule set that is not attached,
						// so the designer still opens and no later save overwrites the file.
						return new RuleDefinitions();
					}
				}
				else
				{
					if (serviceProvider is WorkflowDesigner.DesignSite)
					{
						try
						{
							string text = (serviceProvider as WorkflowDesigner.DesignSite).GetResourceFile();
							using (StringReader stringReader = new StringReader(text))
							{
								if (stringReader != null)
								{
									using (XmlReader xmlReader = XmlReader.Create(stringReader))
									{
										ruleDefinitions = (new WorkflowMarkupSerializer().Deserialize(xmlReader) as RuleDefinitions);
									}
								}
								else
								{
									ruleDefinitions = new RuleDefinitions();
								}
							}
						}
						catch (Exception)
						{
							// Unlike the file branch, a failure here still falls through and
							// attaches the empty set.
							ruleDefinitions = new RuleDefinitions();
						}
					}
				}
			}
			// Attaching the result means later reads and WriteRuleDefinitions work on this same
			// object.
			activity.SetValue(RuleDefinitions.RuleDefinitionsProperty, ruleDefinitions);
			return ruleDefinitions;
		}

		internal static void SaveRuleDefinitions(IServiceProvider serviceProvider)
		{
			RuleDefinitionsPersistence.WriteRuleDefinitions(serviceProvider, WorkflowDefinitionEditor.GetInstance().GetActivity());
		}

		internal static void WriteRuleDefinitions(IServiceProvider serviceProvider, Activity activity)
		{
			RuleDefinitions ruleDefinitions = (RuleDefinitions)activity.GetValue(RuleDefinitions.RuleDefinitionsProperty);
			if (ruleDefinitions == null)
			{
				// Nothing is written when no rules are attached, for example before any load.
				return;
			}
			WorkflowDesignerLoader workflowDesignerLoader = (WorkflowDesignerLoader)serviceProvider.GetService(typeof(WorkflowDesignerLoader));
			if (workflowDesignerLoader == null)
			{
				return;
			}
			string text = string.Empty;
			if (!string.IsNullOrEmpty(workflowDesignerLoader.FileName))
			{
				text = Path.Combine(Path.GetDirectoryName(workflowDesignerLoader.FileName), Path.GetFileNameWithoutExtension(workflowDesignerLoader.FileName));
				text += Localization.ResourceStrings.GetString(20566);
				TextWriter textWriter = workflowDesignerLoader.GetFileWriter(text);
				try
				{
					if (textWriter != null)
					{
						using (XmlWriter xmlWriter = RuleDefinitionsPersistence.CreateXmlWriter(textWriter))
						{
							new WorkflowMarkupSerializer().Serialize(xmlWriter, ruleDefinitions);
						}
					}
				}
				finally
				{
					if (textWriter != null)
					{
						// Disposal runs even if serialization throws. The XmlWriter's CloseOutput
						// setting has already closed this writer when its using block ended.
						textWriter.Dispose();
					}
				}
			}
			else
			{
				if (!(serviceProvider is WorkflowDesigner.DesignSite))
				{
					// With no file name and no design site there is no target, so nothing is
					// written.
					return;
				}
				// Serializes into memory. The StringBuilder keeps its text after the StringWriter
				// is disposed, and that text is then given to the design site.
				StringBuilder stringBuilder = new StringBuilder();
				TextWriter textWriter = new StringWriter(stringBuilder);
				try
				{
					if (textWriter != null)
					{
						using (XmlWriter xmlWriter = RuleDefinitionsPersistence.CreateXmlWriter(textWriter))
						{
							new WorkflowMarkupSerializer().Serialize(xmlWriter, ruleDefinitions);
						}
					}
				}
				finally
				{
					if (textWriter != null)
					{
						textWriter.Dispose();
					}
				}
				(serviceProvider as WorkflowDesigner.DesignSite).SetResourceFile(stringBuilder.ToString());
			}
		}

		/// <summary>
		/// Builds an indented writer with no XML declaration that closes its output when disposed.
		/// A string is taken as a file path, a TextWriter is wrapped, and any other object gives
		/// null.
		/// </summary>
		internal static XmlWriter CreateXmlWriter(object output)
		{
			XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
			xmlWriterSettings.Indent = true;
			xmlWriterSettings.IndentChars = Localization.ResourceStrings.GetString(20582);
			xmlWriterSettings.OmitXmlDeclaration = true;
			xmlWriterSettings.CloseOutput = true;
			if (output is string)
			{
				return XmlWriter.Create(output as string, xmlWriterSettings);
			}
			if (output is TextWriter)
			{
				return XmlWriter.Create(output as TextWriter, xmlWriterSettings);
			}
			return null;
		}
	}
}
