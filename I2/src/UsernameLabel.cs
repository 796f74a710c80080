using UnityEngine;

/// <summary>
/// The user name label of a group row (UserGroupCellView.username); nothing reads it yet.
/// </summary>
public class UsernameLabel : MonoBehaviour
{
}
