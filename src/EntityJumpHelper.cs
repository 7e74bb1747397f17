/// <summary>
/// Latches a jump request from setJumping and hands it to the entity on the next doJump, which
/// clears the latch, so each request applies once.
/// </summary>
public class EntityJumpHelper
{
    private EntityAlive theEntity;
    private bool isJumping;

    public EntityJumpHelper(EntityAlive _ea)
    {
        this.isJumping = false;
        this.theEntity = _ea;
    }

    public void setJumping()
    {
        this.isJumping = true;
    }

    public void doJump()
    {
        this.theEntity.Jumping = this.isJumping;
        this.isJumping = false;
    }
}
