/*
 * Queues newsletter sign-up addresses in PlayerPrefs and posts each one to a Mailchimp
 * list-members endpoint until its request succeeds. Awake picks the list id for the platform,
 * restores the saved queue and sends every entry not already in flight. AddEmail appends a new
 * address and triggers the same send. Each request carries its address, so the success handler
 * removes that entry and saves, while the failure handler clears its Sending flag so the next
 * SendNotSent retries it. One shared callback field reports each outcome to the most recent
 * AddEmail caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace MailChimp
{
    public class MailchimpPluginBase : UniversalServerNegotiator
    {
        /// <summary>
        /// Chooses which m_ListIDs slot Awake copies into the list-id parameter.
        /// </summary>
        public GameOSType m_OSType;

        //Make this true for the debug key.
        public bool debugMode = false;
        private string data;

        /// <summary>
        /// One shared slot that each AddEmail overwrites, so every later completion reports to the
        /// latest caller, including completions for addresses queued earlier.
        /// </summary>
        private Callback callback;

        /// <summary>
        /// Persistent queue of addresses not yet accepted; it is never null once LoadFropPrefs has
        /// run.
        /// </summary>
        protected MailChimpInfo m_List;


        /// <summary>
        /// Indexed by platform as in Awake: 0 Android, 1 iOS, 2 iOSFree.
        /// </summary>
        public string[] m_ListIDs = new string[3]; // 0: Android 1: IOS 2: IOSFREE

        /// <summary>
        /// The {0} placeholder receives requiredParameters[1], the list id, in encodeData.
        /// </summary>
        private string m_URL =
            "https://us4.api.mailchimp.com/3.0/lists/{0}/members";

        private string m_DATAFORMAT =
            "{{\"email_address\":{0}, \"status\":\"pending\"}}";

        /// <summary>
        /// Read by position: index 0 is the API key for the Authorization header and index 1 is the
        /// list id, so the inspector list must keep that order.
        /// </summary>
        public List<RequiredParameter> requiredParameters = new List<RequiredParameter>();
        public List<OptionalParameter> optionalParameters = new List<OptionalParameter>();

        protected void Awake()
        {
            if (debugMode)
            {
                requiredParameters[1].parameterValue = string.Empty;
                if (string.IsNullOrEmpty(requiredParameters[1].parameterValue))
                {
                    Debug.Log("Your Debug Key is empty add it the line upper this debug");
                }
            }
            else
            {
                // A type not covered by the switch leaves the serialized list id unchanged.
                switch (m_OSType)
                {
                    case GameOSType.Android:
                        requiredParameters[1].parameterValue = m_ListIDs[0];
                        break;

                    case GameOSType.iOS:
                        requiredParameters[1].parameterValue = m_ListIDs[1];
                        break;
                    case GameOSType.iOSFree:
                        requiredParameters[1].parameterValue = m_ListIDs[2];
                        break;
                }
            }

            // The list id must be set before queued addresses are resent, because encodeData reads
            // it at send time.
            LoadFropPrefs();
            SendNotSent();
        }

        [ContextMenu("Required Variables")]
        private void RequiredVariables()
        {
            m_URL = "https://{0}.api.mailchimp.com/3.0/lists/{1}/members";
            requiredParameters = new List<RequiredParameter>
            {
                new RequiredParameter("apikey", string.Empty),
                new RequiredParameter("id", string.Empty),
                new RequiredParameter("email", string.Empty, "email")
            };
        }

        [ContextMenu("Optional Variables")]
        private void OptionalVariables()
        {
            optionalParameters = new List<OptionalParameter>()
            {
                new OptionalParameter("merge_vars", string.Empty, string.Empty)
            };
        }

        public void SetParameters(List<RequiredParameter> required)
        {
            // RequiredParameter has no Equals override, so Union drops only repeated references.
            // An incoming entry with an existing key is appended after the originals, and the
            // index reads at 0 and 1 still see the originals.
            requiredParameters = requiredParameters.Union(required).ToList();
        }

        public void SetParameters(List<OptionalParameter> optional)
        {
            // Incoming entries come first, so on a key-and-struct match the incoming one wins. For
            // example, existing (merge_vars, "") plus incoming (merge_vars, "x") keeps "x".
            var newOptional = optional
                .Union(optionalParameters, new OptionalParameterComparer()).ToList();
            optionalParameters = newOptional;
            Debug.Log(newOptional.Count);
        }

        public void SetParameters(List<RequiredParameter> required, List<OptionalParameter> optional)
        {
            requiredParameters = requiredParameters.Union(required).ToList();
            // Here the existing list comes first, so existing entries win over incoming matches,
            // the reverse of the single-list overload.
            optionalParameters = optionalParameters
                .Union(optional, new OptionalParameterComparer()).ToList();
        }

        /// <summary>
        /// Builds one POST per address; the request object keeps the address so the completion
        /// handlers can find its queue entry.
        /// </summary>
        protected void encodeData(string emailAddress)
        {
            var header = new Dictionary<string, string>();
            header.Add("Authorization", "apikey " + requiredParameters[0].parameterValue);
            var url = string.Format(m_URL, requiredParameters[1].parameterValue);
            var newEmail = string.Format(m_DATAFORMAT, JsonConvert.ToString(emailAddress));
            var postBytes = System.Text.Encoding.UTF8.GetBytes(newEmail);

            ChimpMailRequest request = new ChimpMailRequest(url, postBytes, emailAddress, header);
            Request(request);
        }

        public bool IsEmail(string emailAddress)
        {
            // Rejects only empty input or input without "@"; everything else passes.
            if (string.IsNullOrEmpty(emailAddress) || !emailAddress.Contains("@"))
            {
                if (debugMode)
                {
                    Debug.Log("The Email address: " + emailAddress + " is not valid.");
                }

                Debug.Log("Not Valid");
                return false;
            }

            try
            {
                return true;
            }
            catch (UnityException)
            {
                if (debugMode)
                {
                    Debug.LogError("The Email address: " + emailAddress + " is not valid.");
                }

                return false;
            }
        }

        protected void LoadFropPrefs()
        {
            try
            {
                // Saved data that fails to parse deletes the key, and the queue starts empty.
                if (PlayerPrefs.HasKey("MailChimpService"))
                {
                    string saveData = PlayerPrefs.GetString("MailChimpService");
                    m_List = JsonUtility.FromJson<MailChimpInfo>(saveData);
                }
            }
            catch (Exception e)
            {
                PlayerPrefs.DeleteKey("MailChimpService");
                PlayerPrefs.Save();
                m_List = null;
            }

            if (m_List == null)
            {
                m_List = new MailChimpInfo();
                m_List.Emails = new List<MailChimpInfoEntity>();
            }

            // A request still in flight when the app closed can never complete, so every entry is
            // cleared to be sent again.
            foreach (MailChimpInfoEntity mailChimpInfoEntity in m_List.Emails)
            {
                mailChimpInfoEntity.Sending = false;
            }
        }

        public void AddEmail(string email, Callback onfinished)
        {
            //Basic check for email.
            if (IsEmail(email))
            {
                // A duplicate returns early without sending or storing the callback.
                var exist = m_List.Emails.Find(x => x.Email == email);
                if (exist != null)
                {
                    return;
                }

                MailChimpInfoEntity emailTemp = new MailChimpInfoEntity();
                emailTemp.Sending = false;
                emailTemp.Email = email;

                m_List.Emails.Add(emailTemp);

                // Saved before sending, so the address survives if the app closes before the
                // request finishes.
                Save();
                SendNotSent();
                callback = onfinished;
            }
        }

        protected void SendNotSent()
        {
            if (m_List.Emails.Count > 0)
            {
                foreach (MailChimpInfoEntity email in m_List.Emails)
                {
                    // Marking an entry before sending stops a second SendNotSent, such as one from
                    // another AddEmail, from posting the same address while its request is
                    // pending.
                    if (!email.Sending)
                    {
                        email.Sending = true;
                        encodeData(email.Email);
                    }
                }
            }
        }

        protected override void CompletionSuccessfull(ServerRequest request)
        {
            var response = (ChimpMailRequest) request;
            var requestEmail = response.GetMail();
            // Finds the entry by the address the request carried; the Save below persists the
            // shorter queue.
            var emailtodelete = m_List.Emails.Find(x => x.Email == requestEmail);
            if (emailtodelete != null)
            {
                m_List.Emails.Remove(emailtodelete);
            }

            if (callback !=null)
            {
                // The callback receives true on success and false on failure, whatever the
                // parameter name suggests.
                callback(true);
            }
            Save();
        }

        protected override void CompletionFailed(ServerRequest request)
        {
            var response = (ChimpMailRequest) request;
            var requestEmail = response.GetMail();
            var emailsetSend = m_List.Emails.Find(x => x.Email == requestEmail);
            if (emailsetSend != null)
            {
                // Clearing Sending puts the address back in line for the next SendNotSent. No Save
                // is needed because Sending is reset on load anyway.
                emailsetSend.Sending = false;
            }

            if (callback !=null)
            {
                callback(false);
            }
        }

        protected void Save()
        {
            try
            {
                var value = JsonUtility.ToJson(m_List);
                PlayerPrefs.SetString("MailChimpService", value);
            }
            catch (Exception e)
            {
                // If serialization throws, the stored queue is removed rather than left stale.
                PlayerPrefs.DeleteKey("MailChimpService");
            }

            PlayerPrefs.Save();
        }

        public delegate void Callback(bool error);


        [Serializable]
        public class RequiredParameter
        {
            public string parameterKey;
            public string parameterValue;
            public string parameterStruct;

            public RequiredParameter(string ParameterKey, string ParameterValue)
            {
                parameterKey = ParameterKey;
                parameterValue = ParameterValue;
            }

            public RequiredParameter(string ParameterKey, string ParameterValue, string ParameterStruct)
            {
                parameterKey = ParameterKey;
                parameterValue = ParameterValue;
                this.parameterStruct = ParameterStruct;
            }
        }

        [Serializable]
        public class OptionalParameter
        {
            public string parameterKey;
            public string parameterValue;
            public string parameterStruct;

            public OptionalParameter(string ParameterKey, string ParameterValue)
            {
                parameterKey = ParameterKey;
                parameterValue = ParameterValue;
            }

            public OptionalParameter(string ParameterKey, string ParameterValue, string ParameterStruct)
            {
                parameterKey = ParameterKey;
                parameterValue = ParameterValue;
                this.parameterStruct = ParameterStruct;
            }
        }

        private class OptionalParameterComparer : IEqualityComparer<OptionalParameter>
        {
            public bool Equals(OptionalParameter x, OptionalParameter y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // Compares key and struct only and ignores the value, which is what lets
                // SetParameters replace a parameter's value.
                return x.parameterStruct == y.parameterStruct && x.parameterKey == y.parameterKey;
            }

            public int GetHashCode(OptionalParameter optionalParameter)
            {
                if (ReferenceEquals(optionalParameter, null)) return 0;
                var hashOptionalParamKey =
                    optionalParameter.parameterKey == null ? 0 : optionalParameter.parameterKey.GetHashCode();
                var hashOptionalParamStruct =
                    optionalParameter.parameterStruct == null ? 0 : optionalParameter.parameterStruct.GetHashCode();
                // XORs the hashes of the same two fields that Equals compares, so equal parameters
                // hash equal; a null field counts as 0.
                return hashOptionalParamKey ^ hashOptionalParamStruct;
            }
        }
    }
}
