// Stand-in for Syncfusion.DocIO's mail merge, written from the program's caller (Abfragen Belege/DocxTextMerge.cs). The
// merge fields are found and replaced in the OpenXml element tree (DocumentFormat.OpenXml); pictures for image
// fields are written as PNG image parts with inline w:drawing elements.
//
// Convention: a field is MERGEFIELD name, either simple (<w:fldSimple w:instr=" MERGEFIELD name ">) or complex
// (fldChar begin / instrText / separate / result / end). A field named "Image:name" is an image field: the
// MergeImageField event is raised with FieldName "name" and the value given for "name", and the Image the handler
// sets becomes an inline picture. Names match case-insensitively; a field whose name is not given, or an image field
// whose handler sets no Image, is removed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocIO.DLS
{
    public delegate void MergeImageFieldEventHandler(object sender, MergeImageFieldEventArgs args);

    /// <summary>
    /// This stub's event args carry only the name, the value and Image; Syncfusion's class also has
    /// members such as ImageStream and Skip, which do not exist here.
    /// </summary>
    public class MergeImageFieldEventArgs : EventArgs
    {
        internal MergeImageFieldEventArgs(string fieldName, object fieldValue)
        {
            this.FieldName = fieldName;
            this.FieldValue = fieldValue;
        }

        /// <summary>The field's name without the "Image:" prefix.</summary>
        public string FieldName { get; }

        public object FieldValue { get; }

        /// <summary>Set by the handler; inserted as an inline PNG picture at its resolution's size (96 dpi if none).</summary>
        public Image Image { get; set; }
    }

    public class MailMerge
    {
        private readonly WordDocument document;

        internal MailMerge(WordDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// This stub has only the image event. Syncfusion's MailMerge also raises MergeField for
        /// text fields, and nothing here raises such an event.
        /// </summary>
        public event MergeImageFieldEventHandler MergeImageField;

        /// <summary>Replaces every MERGEFIELD in the body, headers and footers; see the convention at the top of the file.</summary>
        public void Execute(string[] fieldNames, string[] fieldValues)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; fieldNames != null && i < fieldNames.Length; i++)
            {
                if (fieldNames[i] != null && !values.ContainsKey(fieldNames[i]))
                {
                    values[fieldNames[i]] = fieldValues != null && i < fieldValues.Length ? fieldValues[i] : null;
                }
            }

            MainDocumentPart main = this.document.Package.MainDocumentPart;
            List<OpenXmlPart> parts = new List<OpenXmlPart> { main };
            parts.AddRange(main.HeaderParts);
            parts.AddRange(main.FooterParts);
            MergeContext context = new MergeContext
            {
                Values = values,
                Owner = this,
                NextPictureId = 1 + parts.SelectMany(p => p.RootElement.Descendants<DW.DocProperties>())
                    .Select(d => d.Id?.Value ?? 0U).DefaultIfEmpty(0U).Max(),
            };
            foreach (OpenXmlPart part in parts)
            {
                context.Part = part;
                foreach (FieldSpan field in FindFields(part.RootElement))
                {
                    string name = MergeFieldName(field.Code.ToString());
                    if (name != null && field.Elements.All(e => e.Parent != null))
                    {
                        W.RunProperties format = field.FirstResult?.RunProperties ?? (field.Elements[0] as W.Run)?.RunProperties;
                        W.Run run = context.Replacement(name, format);
                        if (run != null)
                        {
                            field.Elements[0].InsertBeforeSelf(run);
                        }

                        // A field is removed even when no replacement run was made, so unmerged
                        // fields always disappear here; Syncfusion's MailMerge leaves this to its
                        // ClearFields setting, which is true by default.
                        field.Elements.ForEach(e => e.Remove());
                    }
                }
            }
        }

        /// <summary>The fields in document order: each w:fldSimple, and each fldChar begin..end with the runs it spans.</summary>
        private static List<FieldSpan> FindFields(OpenXmlElement root)
        {
            List<FieldSpan> open = new List<FieldSpan>();
            List<FieldSpan> done = new List<FieldSpan>();
            foreach (OpenXmlElement element in root.Descendants().ToList())
            {
                if (element is W.SimpleField simple)
                {
                    FieldSpan field = new FieldSpan { FirstResult = simple.Descendants<W.Run>().FirstOrDefault() };
                    field.Code.Append(simple.Instruction?.Value);
                    field.Add(simple);
                    done.Add(field);
                    continue;
                }

                if (!(element is W.Run run) || run.Ancestors<W.SimpleField>().Any())
                {
                    continue;
                }

                foreach (OpenXmlElement child in run.ChildElements)
                {
                    FieldSpan top = open.LastOrDefault();
                    if (child is W.FieldChar fieldChar && fieldChar.FieldCharType != null)
                    {
                        W.FieldCharValues type = fieldChar.FieldCharType.Value;
                        if (type == W.FieldCharValues.Begin)
                        {
                            open.Add(new FieldSpan());
                        }
                        else if (type == W.FieldCharValues.Separate && top != null)
                        {
                            top.InResult = true;
                        }
                        else if (type == W.FieldCharValues.End && top != null)
                        {
                            open.ForEach(s => s.Add(run));
                            open.RemoveAt(open.Count - 1);
                            done.Add(top);
                        }
                    }
                    else if (child is W.FieldCode code && top != null && !top.InResult)
                    {
                        top.Code.Append(code.Text);
                    }
                    else if (child is W.Text && top != null && top.InResult && top.FirstResult == null)
                    {
                        top.FirstResult = run;
                    }
                }

                open.ForEach(s => s.Add(run));
            }

            return done;
        }

        /// <summary>The name of a " MERGEFIELD name \* MERGEFORMAT" or " MERGEFIELD "a name" " instruction, else null.</summary>
        private static string MergeFieldName(string instruction)
        {
            string s = (instruction ?? string.Empty).Trim();
            if (s.Length <= 10 || !s.StartsWith("MERGEFIELD", StringComparison.OrdinalIgnoreCase) || !char.IsWhiteSpace(s[10]))
            {
                return null;
            }

            s = s.Substring(10).TrimStart();
            if (s.StartsWith("\""))
            {
                int close = s.IndexOf('"', 1);
                return close < 0 ? s.Substring(1) : s.Substring(1, close - 1);
            }

            int end = s.IndexOfAny(new[] { ' ', '\t', '\\' });
            return end < 0 ? s : s.Substring(0, end);
        }

        private class FieldSpan
        {
            public W.Run FirstResult;
            public bool InResult;
            public readonly StringBuilder Code = new StringBuilder();
            public readonly List<OpenXmlElement> Elements = new List<OpenXmlElement>();

            public void Add(OpenXmlElement element)
            {
                if (this.Elements.LastOrDefault() != element)
                {
                    this.Elements.Add(element);
                }
            }
        }

        private class MergeContext
        {
            public Dictionary<string, string> Values;
            public MailMerge Owner;
            public OpenXmlPart Part;
            public uint NextPictureId;

            /// <summary>The run that takes the field's place (text with line breaks, or a picture), or null for none.</summary>
            public W.Run Replacement(string name, W.RunProperties format)
            {
                bool image = name.StartsWith("Image:", StringComparison.OrdinalIgnoreCase);
                string key = image ? name.Substring(6) : name;
                if (!this.Values.TryGetValue(key, out string value))
                {
                    return null;
                }

                W.Run run = new W.Run();
                if (format != null)
                {
                    run.Append(format.CloneNode(true));
                }

                if (image)
                {
                    MergeImageFieldEventArgs args = new MergeImageFieldEventArgs(key, value);
                    this.Owner.MergeImageField?.Invoke(this.Owner, args);
                    if (args.Image == null)
                    {
                        return null;
                    }

                    run.Append(this.Picture(args.Image));
                    return run;
                }

                string[] lines = (value ?? string.Empty).Replace("\r\n", "\n").Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (i > 0)
                    {
                        run.Append(new W.Break());
                    }

                    run.Append(new W.Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
                }

                return run;
            }

            private W.Drawing Picture(Image image)
            {
                ImagePart imagePart = this.Part.AddNewPart<ImagePart>("image/png", null);
                using (MemoryStream png = new MemoryStream())
                {
                    image.Save(png, ImageFormat.Png);
                    png.Position = 0;
                    imagePart.FeedData(png);
                }

                uint id = this.NextPictureId++;
                float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f;
                float dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96f;
                long cx = (long)(image.Width * 914400L / dpiX);
                long cy = (long)(image.Height * 914400L / dpiY);
                string name = "Picture " + id;
                return new W.Drawing(new DW.Inline(
                    new DW.Extent { Cx = cx, Cy = cy },
                    new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
                    new DW.DocProperties { Id = id, Name = name },
                    new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                    new A.Graphic(new A.GraphicData(new PIC.Picture(
                        new PIC.NonVisualPictureProperties(
                            new PIC.NonVisualDrawingProperties { Id = 0U, Name = name },
                            new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(
                            new A.Blip { Embed = this.Part.GetIdOfPart(imagePart) },
                            new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(
                            new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
                            new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
                    {
                        Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture",
                    }))
                {
                    DistanceFromTop = 0U,
                    DistanceFromBottom = 0U,
                    DistanceFromLeft = 0U,
                    DistanceFromRight = 0U,
                });
            }
        }
    }
}
