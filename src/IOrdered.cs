/*
 * Switches z-ordering on or off; OrderedObject.EnableOrder does it for every OrderedObject on the
 * GameObject.
 */
public interface IOrdered
{
    void EnableOrder(bool value);
}
