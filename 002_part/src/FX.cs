public class FX : Animatable
{
}
