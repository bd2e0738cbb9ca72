/*
 * MSTest class that registers one user through the user rules singleton. The test passes when the
 * call returns without throwing, and the empty class initializer runs no setup first.
 */
using LorveRel.BusinessRules;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// UserTest 的摘要说明
    /// </summary>
    [TestClass]
    public class UserTest
    {
        public UserTest()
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

        #region 附加测试特性
        //在运行类中的第一个测试之前使用 ClassInitialize 运行代码
        [ClassInitialize()]
        public static void MyClassInitialize(TestContext testContext) { }
        #endregion

        [TestMethod]
        public void TestUserRegister()
        {
            // Passes the current time as the date argument, so each run sends a different
            // timestamp, and empty strings as the last two arguments.
            UserRules.Instance.InsertUserBasicInfo("测试甲", "first@mail.example", false, System.DateTime.Now, "", "");
        }

    }
}
