/*
 * A plain pair of a title and a body text; the parameterless constructor leaves both null.
 */
namespace AlreTor.BLL.Text
{
    public class TextParagraph
    {
		public string Title { get; set; }
		public string Body { get; set; }

		public TextParagraph()
		{ 
		}

        public TextParagraph(string title, string body)
        {
            Title = title;
            Body = body;
        }
    }   
}
