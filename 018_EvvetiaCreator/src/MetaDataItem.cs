/*
 * Data bag grouping a preparation page number, its answer page items, a task type and a duration.
 */
using System.Collections.Generic;
using Evvetia.Integrations.Enums;

namespace Evvetia.Creator
{
	public class MetaDataItem
	{
		public int PreparePageNumber { get; set; }
		public IEnumerable<AnswerPageItem> AnswerPageItems { get; set; }
		public TaskType TaskType { get; set; }
		public int Duration { get; set; }
	}
}
