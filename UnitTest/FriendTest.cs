/*
 * MSTest tests that call the friend rules and API helper singletons directly, each passing when
 * its calls return without throwing. TestAddFriend sends a friend request and then accepts it.
 * TestSendSystemMessage sends two "Friend"/"Request" system messages in opposite directions.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using LorveRel.BusinessRules;

namespace UnitTest
{
    /// <summary>
    /// FriendTest 的摘要说明
    /// </summary>
    [TestClass]
    public class FriendTest
    {
        public FriendTest()
        {
        }

        private TestContext testContextInstance;

        /// <summary>
        ///获取或设置测试上下文，该上下文提供
        ///有关当前测试运行及其功能的信息。
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        [TestMethod]
        public void TestAddFriend()
        {
            FriendRules.Instance.AddFriend("c180360bef7a4ffe5b514285aba649e3", "8cf584c8983f1f27f3ca2e9db1e4cdb6", "可以和你交个朋友么？");
            // Uses the same two identifiers, in the same order, as the AddFriend call just made.
            FriendRules.Instance.AcceptFriend("c180360bef7a4ffe5b514285aba649e3", "8cf584c8983f1f27f3ca2e9db1e4cdb6");
        }

        [TestMethod]
        public void TestSendSystemMessage()
        {
            ApiHelper.Instance.SendSystemMessage("Friend", "Request", "376b26ac1c1bed4211fcc236e58df1e9", new string[] { "8cf584c8983f1f27f3ca2e9db1e4cdb6", "王明", "你好，我是王明" });
            // Swaps the recipient and the first array element of the previous call.
            ApiHelper.Instance.SendSystemMessage("Friend", "Request", "8cf584c8983f1f27f3ca2e9db1e4cdb6", new string[] { "376b26ac1c1bed4211fcc236e58df1e9", "陈华", "你好，我是陈华" });
        }

        [TestMethod]
        public void TestChangeSystemMessageRequestType()
        {
            // Passes a fixed numeric identifier together with the type "Accept".
            ApiHelper.Instance.ChangeSystemMessageRequestType(132, "Accept");
        }
    }
}
