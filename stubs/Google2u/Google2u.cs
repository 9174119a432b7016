// Stand-in for the Google2u plug-in's interfaces (IGoogle2uRow, IGoogle2uDB), which the tables
// exported from its spreadsheets implement. It is a stand-in: empty interfaces.
namespace Google2u
{
    public interface IGoogle2uRow
    {
    }

    public interface IGoogle2uDB
    {
    }
}
