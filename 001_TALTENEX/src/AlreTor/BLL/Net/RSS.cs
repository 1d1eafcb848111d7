/*
 * Parses an RSS document string into an RssChannel that holds channel metadata and a list of
 * RssItem entries. Parsing is tolerant: each field is read in its own try block, so a missing
 * element leaves only that property null. An XML error or a missing channel is caught and logged
 * to the console, and Parsed stays false.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace AlreTor.BLL.Net
{
    public class RSS
    {
        public RssChannel Channel { get;  private set; }
        public bool Parsed { get; private set; }

        public RSS()
        {
            
        }

        /// <summary>
        /// Parses at once; the parameterless constructor leaves Channel null and Parsed false until
        /// Parse is called.
        /// </summary>
        public RSS(string rssRaw)
        {
            Parse(rssRaw);
        }

        public void Parse(string rssRaw)
        {
            try
            {
                var doc = XDocument.Parse(rssRaw);
                // The root's name is not checked, so any root with a channel child is accepted.
                // Element names here have no XML namespace, so namespaced elements would not
                // match.
                var rssChannel = doc.Root.Element("channel");

                // Channel is assigned before any field is read. If the channel element is absent,
                // the per-field catches swallow the null dereferences and the failure only
                // surfaces at Elements below, leaving a Channel with null fields and null Items
                // while Parsed stays false.
                Channel = new RssChannel();

                try
                {
                    // Element returns null for a missing child and reading Value on null throws,
                    // which this catch turns into a null Title; every field below follows the same
                    // pattern.
                    Channel.Title = rssChannel.Element("title").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.Description = rssChannel.Element("description").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.Link = rssChannel.Element("link").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.PubDate = rssChannel.Element("pubDate").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.LastBuildDate = rssChannel.Element("lastBuildDate").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.Language = rssChannel.Element("language").Value;
                }
                catch (Exception) { }

                try
                {
                    Channel.Generator = rssChannel.Element("generator").Value;
                }
                catch (Exception) { }

                var rssItems = rssChannel.Elements("item");

                Channel.Items = new List<RssItem>();
                foreach (var item in rssItems)
                {
                    // The entry is added before its fields are read, so an item with none of the
                    // known children still appears with all properties null, and entries keep
                    // document order.
                    Channel.Items.Add(new RssItem());

                    try
                    {
                        Channel.Items.Last().Title = item.Element("title").Value;
                    }
                    catch (Exception) { }

                    try
                    {
                        Channel.Items.Last().Description = item.Element("description").Value;
                    } 
                    catch (Exception) { }

                    try
                    {
                        Channel.Items.Last().Link = item.Element("link").Value;
                    }
                    catch (Exception) { }

                    try
                    {
                        Channel.Items.Last().PubDate = item.Element("pubDate").Value;
                    }
                    catch (Exception) { }

                    try
                    {
                        Channel.Items.Last().Guid = item.Element("guid").Value;
                    }
                    catch (Exception) { }
                }

                Parsed = true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed parsing RSS feed. {0}", e.Message);
            }
        }

        public class RssChannel
        {
            public string Title { get; internal set; }
            public string Description { get; internal set; }
            public string Link { get; internal set; }
            public string PubDate { get; internal set; }
            public string LastBuildDate { get; internal set; }
            public string Language { get; internal set; }
            public string Generator { get; internal set; }

            public List<RssItem> Items { get; internal set; }
        }

        public class RssItem
        {
            public string Title { get; internal set; }
            public string Description { get; internal set; }
            public string Link { get; internal set; }
            public string PubDate { get; internal set; }
            public string Guid { get; internal set; }
        }


    }
}
