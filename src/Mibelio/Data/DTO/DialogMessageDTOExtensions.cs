/*
 * Turns both received and sent dialog messages into the same DialogMessageType DTO. Received
 * messages take their content from Parameter, and sent ones from their own properties. Both then
 * share the private converters for the previous reference, the sections and the paragraphs. Schema
 * choice fields are filled either as an Item plus an ItemElementName or as a concrete answer type,
 * chosen by which source value is set.
 */
using System;
using System.Linq;
using Kle.Xsd.V1;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
	public static class DialogMessageDTOExtensions
	{
		#region Received

		public static DialogMessageType ToDTO(this DialogMessageReceived self)
		{
			return new DialogMessageType
			{
				StoryID = self.StoryID.ToString(),
				Creation = self.Creation,
                Description = self.Parameter.Description,
				Paragraph = self.Parameter.Paragraphs.Select(p => p.ToDTO()).ToArray(),
				Previous = self.Parameter.Previous.ToDTO(),
				Section = self.Parameter.Sections.Select(s => s.ToDTO()).ToArray(),
				StandardDialogID = self.Parameter.DialogId,
				Title = self.Parameter.Title
			};
		}
		#endregion

		#region Sent

		public static DialogMessageType ToDTO(this DialogMessageSent self)
		{
			return new DialogMessageType
			{
				StoryID = self.StoryID.ToString(),
				Creation = self.Creation,
				Description = self.Description,
				Paragraph = self.Paragraphs.Select(p => p.ToDTO()).ToArray(),
				Previous = self.Previous.ToDTO(),
				Section = self.Sections.Select(s => s.ToDTO()).ToArray(),
				StandardDialogID = self.StandardDialogID,
				Title = self.Title
			};
		}

		#endregion

		/// <summary>
		/// Starts from the request ID and switches to the response ID when that is not blank, so
		/// the response ID wins when both are set. A whitespace-only ResponseId still yields
		/// RequestID.
		/// </summary>
		private static PreviousType ToDTO(this Previous self)
		{
			var item = self.RequestId;
			var itemElementName = ItemChoiceType7.RequestID;

			if (!String.IsNullOrWhiteSpace(self.ResponseId))
			{
				item = self.ResponseId;
				itemElementName = ItemChoiceType7.ResponseID;
			}

			return new PreviousType
			{
				Item = item,
				ItemElementName = itemElementName
			};
		}

		private static SectionType ToDTO(this Section self) => new SectionType
		{
			Heading = self.Heading,
			Description = self.Description,
			sectionID = self.SectionId
		};

		/// <summary>
		/// An answer paragraph becomes a ParagraphAnswerType and any other paragraph a
		/// ParagraphValueType. The cast to Object lets the conditional combine the two types.
		/// </summary>
		private static ParagraphType ToDTO(this Paragraph self) => new ParagraphType
		{
			ID = self.Id,
			Item = self.IsAnswer ? (Object)self.AnswerParagraph.ToDTO() : self.ValueParagraph.ToDTO(),
			Label = self.Label,
			sectionIDRef = self.SectionId
		};

		/// <summary>
		/// YesNoUnknown is the fallback, and the checks run in a fixed order where the first set
		/// value wins. Zero, default DateTime and null count as unset. So an Integer of 0 with
		/// nothing else set goes out as YesNoUnknown, and a paragraph with both Date and
		/// DoubleValue goes out as Date.
		/// </summary>
		private static ParagraphValueType ToDTO(this ValueParagraph self)
		{
			Object item = self.YesNoUnknown;
			var itemElementName = ItemChoiceType8.YesNoUnknown;

			if (self.IsBoolean)
			{
				item = self.Boolean;
				itemElementName = ItemChoiceType8.Boolean;
			}
			else if (self.Date != default(DateTime))
			{
				item = self.Date;
				itemElementName = ItemChoiceType8.Date;
			}
			else if (self.DateTime != default(DateTime))
			{
				item = self.DateTime;
				itemElementName = ItemChoiceType8.DateTime;
			}
			else if (self.DoubleValue != 0d)
			{
				item = self.DoubleValue;
				itemElementName = ItemChoiceType8.Double;
			}
			else if (self.Integer != 0)
			{
				item = self.Integer;
				itemElementName = ItemChoiceType8.Integer;
			}
			else if (self.StringValue != null)
			{
				item = self.StringValue;
				itemElementName = ItemChoiceType8.String;
			}

			return new ParagraphValueType
			{
				Item = item,
				ItemElementName = itemElementName
			};
		}

		private static ParagraphAnswerType ToDTO(this AnswerParagraph self) => new ParagraphAnswerType
		{
			Problem = self.Problem,
			optional = self.Option,
			optionalSpecified = self.HasOption,
			Item = self.AnswerValueParagraph.ToItemDTO()
		};

		/// <summary>
		/// Picks the answer type from the first kind that has a value or a default, in the order
		/// boolean, date, date-time, double, integer, string, then yes/no/unknown. Each Specified
		/// flag comes from the same zero or default test.
		/// </summary>
		private static Object ToItemDTO(this AnswerValueParagraph self)
		{
			if (self.IsBoolean)
			{
				return new AnswerBooleanType
				{
					Default = self.BooleanDefault,
					DefaultSpecified = self.BooleanDefaultDefined,
					Value = self.Boolean,
					ValueSpecified = self.BoolDefined
				};
			}

			if (self.Date != default(DateTime) || self.DateDefault != default(DateTime))
			{
				return new AnswerDateType
				{
					Default = self.DateDefault,
					DefaultSpecified = self.DateDefault != default(DateTime),
					Value = self.Date,
					ValueSpecified = self.Date != default(DateTime)
				};
			}

			if (self.DateTime != default(DateTime) || self.DateTimeDefault != default(DateTime))
			{
				return new AnswerDateTimeType
				{
					Default = self.DateTimeDefault,
					DefaultSpecified = self.DateTimeDefault != default(DateTime),
					Value = self.DateTime,
					ValueSpecified = self.DateTime != default(DateTime)
				};
			}

			if (self.DoubleValue != 0d || self.DoubleValueDefault != 0d)
			{
				return new AnswerDoubleType
				{
					Default = self.DoubleValueDefault,
					DefaultSpecified = self.DoubleValueDefault != 0d,
					Value = self.DoubleValue,
					ValueSpecified = self.DoubleValue != 0d
				};
			}

			// The integer answer type has no Specified flags and takes strings, so both numbers
			// are written even when zero. Integer 5 with IntegerDefault 0 gives Value "5" and
			// Default "0".
			if (self.Integer != 0 || self.IntegerDefault != 0)
			{
				return new AnswerIntegerType
				{
					Default = self.IntegerDefault.ToString(),
					Value = self.Integer.ToString()
				};
			}

			if (self.StringValue != null || self.StringValueDefault != null)
			{
				return new AnswerStringType
				{
					Default = self.StringValueDefault,
					Value = self.StringValue
				};
			}

			return new AnswerYesNoUnknownType
			{
				Default = self.YesNoUnknownDefault,
				DefaultSpecified = self.YesNoDefaultDefined,
				Value = self.YesNoUnknown,
				ValueSpecified = self.YesNoDefined
			};
		}
	}
}
