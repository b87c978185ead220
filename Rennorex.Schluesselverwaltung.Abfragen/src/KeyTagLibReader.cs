/*
 * Reads media metadata with TagLib into a BsonDocument of string elements. For images it gathers
 * tag fields, joined keywords and photo properties. For MPEG-4 files it gathers video width,
 * height and description. Audible files and other formats give no elements. A missing file or an
 * unsupported format gives an empty document without notice. Any other failure in
 * TagLib.File.Create raises ErrorFired with AbfragenTaglibMetaError. GetMimeTypes lists the MIME
 * types that TagLib supports.
 */
using MongoDB.Bson;
using System;
using System.Collections.ObjectModel;
using System.IO;
using Rennorex.Schluesselverwaltung.Entitaeten;
using TagLib;
using TagLib.Image;

namespace Rennorex.Schluesselverwaltung.Abfragen
{
    public class KeyTagLibReader
    {
        /// <summary>
        /// No default handler is set here, so every raise goes through ?.Invoke and is skipped when
        /// there are no subscribers.
        /// </summary>
        public event EventHandler<KeyErrorEventArg> ErrorFired;
        public delegate void ErrorEventHandler(object sender, KeyErrorEventArg error);

        public BsonDocument ReadProperties(string fileName)
        {
            BsonDocument retval = new BsonDocument();
            // For a missing file the empty document is returned and no error is raised.
            if (System.IO.File.Exists(fileName))
            {
                TagLib.File file = null;
                try
                {
                    // Both catch branches return, so the code below runs only when Create did not
                    // throw.
                    file = TagLib.File.Create(fileName);
                }
                catch (UnsupportedFormatException)
                {
                    return new BsonDocument();
                }
                catch (Exception ex)
                {
                    // ErrorFired is raised only when a handler is subscribed.
                    this.ErrorFired?.Invoke(this, new KeyErrorEventArg(AbfragenErrorClasses.AbfragenTaglibMetaError, ex.Message));
                    return new BsonDocument();
                }
                var type = file.TagTypes;
                if (file != null)
                {
                    // The image check comes first, so an image file never reaches the audible or
                    // MPEG-4 branches.
                    if (file is TagLib.Image.File)
                    {
                        TagLib.Image.File img = file as TagLib.Image.File;
                        if (!string.IsNullOrEmpty(img.ImageTag.Comment))
                            retval.Add(new BsonElement("Kommentar", img.ImageTag.Comment));
                        // For a nullable value, ToString gives an empty string when no value is
                        // set, so the IsNullOrEmpty check drops missing fields. A value that is
                        // always set always produces an element.
                        if (!string.IsNullOrEmpty(img.ImageTag.Rating.ToString()))
                            retval.Add(new BsonElement("Rating", img.ImageTag.Rating.ToString()));
                        // Dates and numbers are formatted with the current culture, so the stored
                        // strings depend on the machine's locale.
                        if (!string.IsNullOrEmpty(img.ImageTag.DateTime.ToString()))
                            retval.Add(new BsonElement("Datum", img.ImageTag.DateTime.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.Orientation.ToString()))
                            retval.Add(new BsonElement("Orientation", img.ImageTag.Orientation.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.ExposureTime.ToString()))
                            retval.Add(new BsonElement("Exposure Time", img.ImageTag.ExposureTime.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.Software))
                            retval.Add(new BsonElement("Software", img.ImageTag.Software));
                        if (!string.IsNullOrEmpty(img.ImageTag.FNumber.ToString()))
                            retval.Add(new BsonElement("FNumber", img.ImageTag.FNumber.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.ISOSpeedRatings.ToString()))
                            retval.Add(new BsonElement("ISOSpeedRatings", img.ImageTag.ISOSpeedRatings.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.FocalLength.ToString()))
                            retval.Add(new BsonElement("Focallength", img.ImageTag.FocalLength.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.FocalLengthIn35mmFilm.ToString()))
                            retval.Add(new BsonElement("Focallength35mm", img.ImageTag.FocalLengthIn35mmFilm.ToString()));
                        if (!string.IsNullOrEmpty(img.ImageTag.Make))
                            retval.Add(new BsonElement("Make", img.ImageTag.Make));
                        if (!string.IsNullOrEmpty(img.ImageTag.Model))
                            retval.Add(new BsonElement("Model", img.ImageTag.Model));
                        if (!string.IsNullOrEmpty(img.ImageTag.Copyright))
                            retval.Add(new BsonElement("Copyright", img.ImageTag.Copyright));
                        if (img.ImageTag.Keywords != null)
                        {
                            string[] list = img.ImageTag.Keywords;
                            string kw = string.Empty;
                            // Keywords are joined with ", ", as the other readers give them, so "a"
                            // and "b" become "a, b"; an empty array still adds an empty "Keywords"
                            // element.
                            foreach (string st in list)
                            {
                                kw = kw.Length == 0 ? st : kw + ", " + st;
                            }
                            retval.Add(new BsonElement("Keywords", kw));
                        }
                        if (img.Properties != null)
                        {
                            // test takes the type of PhotoWidth, so PhotoHeight and PhotoQuality
                            // must be assignable to that type.
                            var test = img.Properties.PhotoWidth;
                            if (!string.IsNullOrEmpty(test.ToString()))
                                retval.Add(new BsonElement("Width", test.ToString()));
                            test = img.Properties.PhotoHeight;
                            if (!string.IsNullOrEmpty(test.ToString()))
                                retval.Add(new BsonElement("Height", test.ToString()));
                            if (!string.IsNullOrEmpty(img.Properties.Description))
                                retval.Add(new BsonElement("Description", img.Properties.Description));
                            test = img.Properties.PhotoQuality;
                            if (!string.IsNullOrEmpty(test.ToString()))
                                retval.Add(new BsonElement("Quality", test.ToString()));
                        }
                    }
                    else if (file is TagLib.Audible.File)
                    {

                    }
                    else
                    {
                        // Any file that is neither an image nor audible is tried as MPEG-4. For
                        // other formats the cast gives null and the document stays empty.
                        TagLib.Mpeg4.File vid = file as TagLib.Mpeg4.File;
                        if (vid != null)
                        {
                            if (vid.Properties != null)
                            {
                                // As in the image branch, test takes the type of VideoWidth and is
                                // reused for VideoHeight.
                                var test = vid.Properties.VideoWidth;
                                if (!string.IsNullOrEmpty(test.ToString()))
                                    retval.Add(new BsonElement("Width", test.ToString()));
                                test = vid.Properties.VideoHeight;
                                if (!string.IsNullOrEmpty(test.ToString()))
                                    retval.Add(new BsonElement("Height", test.ToString()));
                                if (!string.IsNullOrEmpty(vid.Properties.Description))
                                    retval.Add(new BsonElement("Description", vid.Properties.Description));
                            }
                        }
                    }
                }
            }

            // Unread files and files with no matching branch also return the empty document here.
            return retval;
        }

        /// <summary>
        /// Copies TagLib's SupportedMimeType.AllMimeTypes into a new collection on each call, so
        /// callers can change the result without touching TagLib's list.
        /// </summary>
        public ObservableCollection<string> GetMimeTypes()
        {
            ObservableCollection<string> retval = new ObservableCollection<string>();

            foreach (string type in SupportedMimeType.AllMimeTypes)
            {
                retval.Add(type);
            }
            return retval;
        }

        /// <summary>
        /// Re-raises a received error with this reader as the sender.
        /// </summary>
        private void Daten_ErrorFired(object sender, KeyErrorEventArg e)
        {
            this.ErrorFired?.Invoke(this, e);
        }
    }
}
