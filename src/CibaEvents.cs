/// <summary>
/// The namespace of the game's event helpers; the panels that name it use none of its members yet.
/// </summary>
namespace CibaEvents
{
}
