/*
 * Tests PhotoRules for activity photos: inserting, listing newest first, paging, editing,
 * deleting, building URLs, and the position and neighbours of a photo within its activity. Each
 * test uses a random activity id above a million so that photos from other tests or earlier runs
 * do not mix in, and it works with the ids InsertPhotos returns, newest first.
 */
using System;
using System.Data;
using System.Linq;
using LorveRel.BusinessRules;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTest
{
    /// <summary>
    /// 活动图片
    /// </summary>
    [TestClass]
    public class PhotoTest
    {
        private static readonly Random s_Random = new Random();

        private static int[] InsertPhotos(int activityId, int count)
        {
            for (int i = 0; i < count; i++)
            {
                // File names and descriptions carry the loop index, so the newest photo of three
                // is p2.jpg and "图2".
                PhotoRules.Instance.InsertActivityPhoto(activityId, "p" + i + ".jpg", "图" + i, "c180360bef7a4ffe5b514285aba649e3");
            }
            // Ids come back newest first, so ids[0] is the last inserted.
            return PhotoRules.Instance.GetActivityPhotosFor10(activityId).Select(p => p.PhotoId).ToArray();
        }

        [TestMethod]
        public void TestActivityPhotos()
        {
            int activityId = s_Random.Next(1000000, int.MaxValue);
            int[] ids = InsertPhotos(activityId, 3);

            Assert.AreEqual(3, ids.Length);
            Assert.IsTrue(ids[0] > ids[1] && ids[1] > ids[2]);
            // With both arguments set to 1, the call returns the second-newest photo, so the page
            // number counts from zero.
            Assert.AreEqual(ids[1], PhotoRules.Instance.GetActivityPhotos(activityId, 1, 1).Single().PhotoId);
            Assert.AreEqual(3, PhotoRules.Instance.GetActivityPhotosCount(activityId));
            Assert.AreEqual(ids[0], PhotoRules.Instance.GetActivityLastestPhotoId(activityId));
            // An activity with no photos gives 0 rather than null.
            Assert.AreEqual(0, PhotoRules.Instance.GetActivityLastestPhotoId(activityId - 1));
            Assert.AreEqual("p2.jpg", PhotoRules.Instance.GetPhotoInfoById(ids[0]).FileName);
            Assert.IsNull(PhotoRules.Instance.GetPhotoInfoById(-1));

            PhotoRules.Instance.UpdatePhotoDescription(ids[1], "新说明");
            Assert.AreEqual("新说明", PhotoRules.Instance.GetPhotoInfoById(ids[1]).Description);

            // A delete naming the wrong activity leaves the photo in place.
            PhotoRules.Instance.DeleteActivityPhoto(activityId - 1, ids[2]);
            Assert.IsNotNull(PhotoRules.Instance.GetPhotoInfoById(ids[2]));
            PhotoRules.Instance.DeleteActivityPhoto(activityId, ids[2]);
            Assert.IsNull(PhotoRules.Instance.GetPhotoInfoById(ids[2]));

            // Small, middle and back-up images sit under the activity id in the folders s, m and
            // back.
            Assert.AreEqual("/upload/ActivityPhoto/7/s/a.jpg", PhotoRules.Instance.GetActivitySmallPhotoUrl(7, "a.jpg"));
            Assert.AreEqual("/upload/ActivityPhoto/7/m/a.jpg", PhotoRules.Instance.GetActivityMiddlePhotoUrl(7, "a.jpg"));
            Assert.AreEqual("/upload/ActivityPhoto/7/back/a.jpg", PhotoRules.Instance.GetActivityBackPhotoUrl(7, "a.jpg"));
        }

        [TestMethod]
        public void TestPhotosIndex()
        {
            int activityId = s_Random.Next(1000000, int.MaxValue);
            int[] ids = InsertPhotos(activityId, 3);

            // 最新的在前：前一张绕到最旧的，最旧的下一张绕回最新的
            int[][] expected = { new[] { 1, ids[2], ids[1] }, new[] { 2, ids[0], ids[2] }, new[] { 3, ids[1], ids[0] } };
            for (int i = 0; i < 3; i++)
            {
                DataRow row = PhotoRules.Instance.GetPhotosIndex(activityId, ids[i]).Rows[0];
                Assert.AreEqual(expected[i][0], row["CurIndex"]);
                Assert.AreEqual(expected[i][1], row["PrePhotoId"]);
                Assert.AreEqual(expected[i][2], row["NextPhotoId"]);
                Assert.AreEqual(3, row["Count"]);
                // The description at position i is that of photo 2 − i, because the list is newest
                // first.
                Assert.AreEqual("图" + (2 - i), row["Description"]);
            }
            // A photo of another activity has no place and no neighbours here.
            DataRow foreign = PhotoRules.Instance.GetPhotosIndex(activityId, -1).Rows[0];
            Assert.AreEqual(DBNull.Value, foreign["CurIndex"]);
            Assert.AreEqual(DBNull.Value, foreign["PrePhotoId"]);
            // An unknown photo still gets the activity's photo count.
            Assert.AreEqual(3, foreign["Count"]);

            int single = s_Random.Next(1000000, int.MaxValue);
            DataRow one = PhotoRules.Instance.GetPhotosIndex(single, InsertPhotos(single, 1)[0]).Rows[0];
            Assert.AreEqual(1, one["CurIndex"]);
            // With a single photo, its neighbours are 0 rather than the photo itself.
            Assert.AreEqual(0, one["PrePhotoId"]);
            Assert.AreEqual(0, one["NextPhotoId"]);
        }
    }
}
