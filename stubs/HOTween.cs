// Stand-in for the HOTween tweening asset: the namespace only, which the scripts import and call nothing in.
namespace Holoville.HOTween
{
}
