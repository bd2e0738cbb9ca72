using System;
using System.Configuration;
using System.Reflection;
using LorveRel.BusinessRules;
using LorveRel.Data;
using LorveRel.Example;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// The host's part for the whole run: fresh databases, the members and the system message that
    /// the tests name, and a signed-in member who is not registered yet (UserTest registers them).
    /// </summary>
    [TestClass]
    public class TestSetup
    {
        public const string NewMemberId = "5d0e3c2b1a0f4e9d8c7b6a5f4e3d2c1b";

        [AssemblyInitialize]
        public static void Initialize(TestContext context)
        {
            ApplySettings(typeof(LorveRelDataContext).Assembly);
            ApplySettings(typeof(LorveRel.Application.Vote.LorveRelVoteDataContext).Assembly);
            ApplySettings(typeof(LorveRel.Application.WebCast.GarmeZaDataContext).Assembly);
            Host.Start();
            Register("c180360bef7a4ffe5b514285aba649e3", "陈华");
            Register("8c203c291747940c208edc5482e6e63e", "王明");
            Register("376b26ac1c1bed4211fcc236e58df1e9", "李强");
            LorveRelDataContext.Instance.ExecuteCommand("INSERT INTO [dbo].[Messages] ([MessageId], [MessageType], [MessageContent], [SendDateTime], [ReceiverId], [IsRead]) VALUES ({0}, {1}, {2}, {3}, {4}, {5})",
                132, 1, "Friend#####Request#####c180360bef7a4ffe5b514285aba649e3#####陈华#####你好", DateTime.Now, "376b26ac1c1bed4211fcc236e58df1e9", false);
            Host.SignIn(NewMemberId);
        }

        /// <summary>
        /// Mono's settings provider reads the .config of the entry program, and the test host has
        /// none: the test project's application settings are handed to each Settings class here.
        /// </summary>
        private static void ApplySettings(Assembly assembly)
        {
            string name = assembly.GetName().Name + ".Properties.Settings";
            ClientSettingsSection section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/" + name);
            SettingsBase settings = (SettingsBase)assembly.GetType(name).GetProperty("Default").GetValue(null, null);
            foreach (SettingElement setting in section.Settings)
            {
                settings[setting.Name] = setting.Value.ValueXml.InnerText;
            }
        }

        /// <summary>
        /// Registers a member the way the site does: signed in, then InsertUserBasicInfo.
        /// </summary>
        public static void Register(string userId, string name)
        {
            Host.SignIn(userId);
            UserRules.Instance.InsertUserBasicInfo(name, userId + "@mail.example", true, new DateTime(1980, 1, 1), "", "");
        }

        /// <summary>
        /// A property of a row of the anonymous types the rules' lists return.
        /// </summary>
        public static object Value(object row, string name)
        {
            return row.GetType().GetProperty(name).GetValue(row, null);
        }

        /// <summary>
        /// A fresh registered member, left signed in.
        /// </summary>
        public static string NewMember(string name)
        {
            string userId = Guid.NewGuid().ToString("N");
            Register(userId, name);
            return userId;
        }
    }
}
