// Stands in for the maker's Engine.SMTP: the list of queued checks.
using System.Collections.Generic;

namespace Engine.SMTP
{
    public class SMTPTasks : List<SMTPTask>
    {
    }
}
