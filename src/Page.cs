/*
 * One page of a chapter, with its number and image address.
 */
namespace MangaGrapper
{
    class Page
    {
        public Chapter Chapter { get; set; }

        public int Number { get; set; }

        public string ImageURL { get; set; }
    }
}
