/*
 * Carries the date that a campaign question refers to.
 */
using System;

namespace Ordering.Domain.Models
{
	public class CampaignDateInfoItem
	{
		public DateTime Date { get; set; }
	}
}
