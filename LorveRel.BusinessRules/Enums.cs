namespace LorveRel.BusinessRules
{
    /// <summary>
    /// Post.ObjectType: the kind of object a post belongs to, Post.ObjectId its id.
    /// </summary>
    public enum PostType
    {
        ClubContainer = 1,
        ActivityContainer = 2
    }

    /// <summary>
    /// ObjectType values as ClubRules names them; a club's posts are PostType.ClubContainer.
    /// </summary>
    public enum ObjectTypeEnum
    {
        ClubPost = PostType.ClubContainer
    }
}
