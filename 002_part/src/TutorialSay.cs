/// <summary>
/// Data holder for one line of tutorial speech; each constructor argument is copied into the
/// matching field, and the delay defaults to 1.72.
/// </summary>
public class TutorialSay
{
    public string	text;
    public float	delayTime;
    public bool		isJump;
    public int		giftCoin;
    public bool 	isStop;
	
    public TutorialSay(string _text, float _delaytime = 1.72f, bool _isJump = false, int _giftCoin = 0, bool _isStop = false)
    {
        text = _text;
        delayTime = _delaytime;
        isJump = _isJump;
        giftCoin = _giftCoin;
        isStop = _isStop;
    }
}
