using System.Threading;
using Engine.SMTP;
using Xunit;

namespace EmailVerifyComponent.Tests
{
    /// <summary>
    /// The fixture starts one SmtpServer on port 25 for the whole class, so the tests share it.
    /// </summary>
    public class EmailVerifierTests : IClassFixture<SmtpServer>
    {
        private static IEmailVerifier NewVerifier()
        {
            IEmailVerifier verifier = new EmailVerifier();
            verifier.PrimaryDNS = "127.0.0.1";
            verifier.SecondaryDNS = "127.0.0.1";
            return verifier;
        }

        [Fact]
        public void BadlyWrittenAddressIsToldWithoutServer()
        {
            IEmailVerifier verifier = NewVerifier();
            Assert.True(verifier.EmailAddressIsValid("first.last@mail.example.test"));
            Assert.False(verifier.EmailAddressIsValid("alice@example"));

            IResult result = verifier.Verify("not-an-address");
            Assert.Equal(3, result.Code);
            Assert.Equal(0, result.SMTPCode);
            Assert.Equal("", result.Log);
        }

        [Fact]
        public void VerifyTellsTheMailboxFromTheReply()
        {
            IEmailVerifier verifier = NewVerifier();
            verifier.DomainForHELO = "tester.test";
            verifier.MailFROM = "checker@tester.test";
            IResult result = verifier.Verify("alice@example.test");
            Assert.Equal(1, result.Code);
            Assert.Equal(250, result.SMTPCode);
            Assert.Contains("HELO tester.test\r\n", result.Log);
            Assert.Contains("MAIL FROM:<checker@tester.test>\r\n", result.Log);

            // The server answers 550 for bob, giving Code 2, and 450 for carol, giving Code 4.
            Assert.Equal(2, verifier.Verify("bob@example.test").Code);
            Assert.Equal(4, verifier.Verify("carol@example.test").Code);
        }

        [Fact]
        public void VerifyThroughProxyNeedsItsPassword()
        {
            IEmailVerifier verifier = NewVerifier();
            verifier.UseProxy = true;
            verifier.ProxyHost = "127.0.0.1";
            verifier.ProxyPort = 1080;
            verifier.ProxyUser = "tester";
            verifier.ProxyPassword = "secret";
            Assert.Equal(1, verifier.Verify("alice@example.test").Code);

            verifier.ProxyPassword = "wrong";
            IResult result = verifier.Verify("alice@example.test");
            Assert.Equal(5, result.Code);
            Assert.Contains("SOCKS5", result.SMTPMessage);
        }

        [Fact]
        public void StartVerifyQueuesChecksThatEndDone()
        {
            IEmailVerifier verifier = NewVerifier();
            SMTPTask alice = verifier.StartVerify("alice@example.test");
            SMTPTask bob = verifier.StartVerify("bob@example.test");
            Assert.Equal(new SMTPTask[] { alice, bob }, verifier.Tasks);
            // SpinUntil gives false after 5000 ms, so a check that never ends fails the test
            // instead of hanging.
            Assert.True(SpinWait.SpinUntil(() => alice.Status != "Sending" && bob.Status != "Sending", 5000));
            Assert.Equal("Done 250", alice.Status + " " + alice.Reply.IntCode);
            Assert.Equal("Done 550", bob.Status + " " + bob.Reply.IntCode);
        }

        [Fact]
        public void TimeoutSetAfterConstructionBoundsTheWait()
        {
            IEmailVerifier verifier = NewVerifier();
            // Dave's RCPT TO gets no reply, so only this 1 ms reaching the running check ends it
            // within the 5000 ms wait.
            verifier.Timeout = 1;
            SMTPTask task = verifier.StartVerify("dave@example.test");
            Assert.True(SpinWait.SpinUntil(() => task.Status != "Sending", 5000));
            Assert.Equal("Error", task.Status);
        }
    }
}
