/*
 * Marks a File as a header file and adds no members.
 */
namespace Evvetia.Voice.Client.Core.Dto
{
    public class HeaderFile : File
    {
    }
}
