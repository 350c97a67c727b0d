// Stand-in for DOTween: the namespace only (nothing of it is called).
namespace DG.Tweening
{
	internal class DOTween { }
}
