/*
 * Exposes a read-only string that identifies a parameter to implementers.
 */
namespace Welvidor.RevitAPI.Parameter
{
    public interface IParameterIdentifier
    {
        string IdentifierString { get; }
    }
}
