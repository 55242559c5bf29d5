/*
 * Carries whether an operation succeeded and, through the second constructor, a list of friend
 * users; after the one-argument constructor, UserFriens stays null.
 */
using System.Collections;
using System.Collections.Generic;

public class ELVOVEXFacebookResult
{
    public ELVOVEXFacebookResult(bool result)
    {
        IsSuccessful = result;
    }

    public ELVOVEXFacebookResult(bool success, IList<ELVOVEXFacebookUser> userFriends)
    {
        IsSuccessful = success;
        UserFriens = userFriends;
    }

    public bool IsSuccessful { get; set; }

    public IList<ELVOVEXFacebookUser> UserFriens { get; set; }
}
