// Stand-in for the BaseClasses runtime library: written from the calls that JobApplication makes.
namespace BaseClasses
{
    /// <summary>A record whose fields can be read by name in URL and formula expressions.</summary>
    public interface IRecord
    {
        object EvaluateExpression(string expression);
    }

    /// <summary>Marks the table classes that exist once, through their Instance field.</summary>
    public interface ISingleton
    {
    }
}
