/*
 * Read-only view of one message: id, sender, text, sent date and a nullable read date.
 */
using System;

namespace MobilKredit.Symenex.Models
{
    public interface ISmsMessagesDto
    {
        int Id { get;  }
        DateTime? ReadDate { get;  }
        string Sender { get;  }
        DateTime SentDate { get;  }
        string Text { get;  }
    }
}
