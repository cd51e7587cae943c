public class WeaponController
{
}
