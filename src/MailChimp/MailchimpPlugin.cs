/*
 * Serializable containers for signup emails, each flagged while sending. MailchimpPlugin adds no
 * members to its base.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MailChimp
{
	[System.Serializable]
	public class MailChimpInfo
	{
		public List<MailChimpInfoEntity> Emails;
	}
	
	[System.Serializable]
	public class MailChimpInfoEntity
	{
		public string Email;
		public bool Sending;
	}

	public class MailchimpPlugin : MailchimpPluginBase
	{
	}

}
