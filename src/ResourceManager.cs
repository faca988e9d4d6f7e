/*
 * Empty singleton with no members of its own.
 */
using UnityEngine;

public class ResourceManager : Singleton<ResourceManager>
{

}
