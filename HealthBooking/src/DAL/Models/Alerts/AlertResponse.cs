/*
 * Holds the shapes that alert data arrives in: AlertResponse wraps FeedItem entries from the app's
 * backend, while TravelAdvisoryResponse and TerrorismResponse mirror external feeds, with nested
 * types for their fields. AlertBroker deserializes replies into these types. The lowercase
 * property names in the external shapes match the JSON field names as they stand, so renaming one
 * stops that field from being filled.
 */
using System;
using System.Collections.Generic;
using HealthBooking.DAL.Enum;
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Alerts
{
    /// <summary>
    /// Reply of AlertBroker.GetAlerts: a code, a message and the list of feed items.
    /// </summary>
    public class AlertResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<FeedItem> Alerts { get; set; }
        /// <summary>
        /// The only constructor takes every value, so there is no parameterless one; values are
        /// bound to these parameters by name.
        /// </summary>
        public AlertResponse(int responseCode, string responseMessage,
                             List<FeedItem> items)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            this.Alerts = items;
        }
    }

    /// <summary>
    /// One alert entry with its text, link, id, publication date and optional notice.
    /// </summary>
    public class FeedItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string GUID { get; set; }
        /// <summary>
        /// A string, not a DateTime, so the date is kept in whatever format it arrived in.
        /// </summary>
        public string PubDate { get; set; }
        public FeedLinkContainer HTMLContainer { get; set; }

        public FeedType FeedType { get; set; }

        /// <summary>
        /// Lets the item be created empty and filled through its setters.
        /// </summary>
        public FeedItem()
        {
            
        }
        
        public FeedItem(string title, string description, string link, string guid, string pubDate , FeedLinkContainer html, FeedType feedType)
        {
            Title = title;
            Description = description;
            Link = link;
            GUID = guid;
            PubDate = pubDate;
            HTMLContainer = html;
            FeedType = feedType;
        }
    }

    /// <summary>
    /// Pairs a level with notice text.
    /// </summary>
    public class FeedLinkContainer
    {
        public string Level { get; set; }
        public string Notice { get; set; }
        
        /// <summary>
        /// The htmlDocument argument is stored in Notice.
        /// </summary>
        public FeedLinkContainer(string level, string htmlDocument)
        {
            Level = level;
            Notice = htmlDocument;
        }
    }
        
    /// <summary>
    /// Reply of GetTravelAdvisory and GetPreTravelAlerts: a status block plus country data.
    /// </summary>
    public class TravelAdvisoryResponse
    {
        public ApiStatus api_status { get; set; }
        /// <summary>
        /// Each JSON object key becomes a dictionary key mapped to its country entry.
        /// </summary>
        public Dictionary<string, CountryData> data { get; set; }
    }

    public class Request
    {
        public string item { get; set; }
    }

    public class Reply
    {
        public string cache { get; set; }
        public int code { get; set; }
        public string status { get; set; }
        public string note { get; set; }
        public int count { get; set; }
    }

    public class ApiStatus
    {
        public Request request { get; set; }
        public Reply reply { get; set; }
    }

    public class Advisory
    {
        /// <summary>
        /// An integer score for the country.
        /// </summary>
        public int score { get; set; }
        public int sources_active { get; set; }
        public string message { get; set; }
        public string updated { get; set; }
        public string source { get; set; }
    }

    public class CountryData
    {
        public string iso_alpha2 { get; set; }
        public string name { get; set; }
        public string continent { get; set; }
        public Advisory advisory { get; set; }
    }
    
    /// <summary>
    /// Paged list of events returned by the three feed queries in AlertBroker.
    /// </summary>
    public class TerrorismResponse
    {
        public int count { get; set; }
        public bool overflow { get; set; }
        /// <summary>
        /// Typed as object so any JSON value, including null, can be held in next and previous.
        /// </summary>
        public object next { get; set; }
        public object previous { get; set; }
        public List<Result> results { get; set; }
        
    }
    
    public class Result
    {
        public double relevance { get; set; }
        public string id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string category { get; set; }
        public List<string> labels { get; set; }
        public int rank { get; set; }
        public object local_rank { get; set; }
        public List<object> entities { get; set; }
        public int duration { get; set; }
        /// <summary>
        /// Start, end, updated and first_seen are parsed into DateTime values.
        /// </summary>
        public DateTime start { get; set; }
        public DateTime end { get; set; }
        public DateTime updated { get; set; }
        public DateTime first_seen { get; set; }
        public string timezone { get; set; }
        /// <summary>
        /// A list of doubles rather than a point type.
        /// </summary>
        public List<double> location { get; set; }
        public string scope { get; set; }
        public string country { get; set; }
        public List<List<string>> place_hierarchies { get; set; }
        public string state { get; set; }
    }
}
