// Stands in for the maker's Common: one row of the result table.
namespace Common
{
    public record SendingResult(int Code, string Name, string Description);
}
