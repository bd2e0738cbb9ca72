/*
 * Handles activity photos: it builds upload URLs per size folder, pages, counts, inserts, updates
 * and deletes Photo rows, and works out where a photo sits among its activity's photos and which
 * photos come before and after it. Queries go through m_DataContext, which returns
 * LorveRelDataContext.Instance on each access. Writes call SubmitChanges inside the same method.
 * Listings sort by PhotoId descending, so the highest id comes first. The paging, latest-id and
 * index methods all depend on that shared order. Callers reach the methods through Instance,
 * because the constructor is private.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LorveRel.Data;

namespace LorveRel.BusinessRules
{
    public class PhotoRules
    {
        /// <summary>
        /// Created on first read of Instance and then reused by every later caller.
        /// </summary>
        private static PhotoRules _instance;
        public static PhotoRules Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PhotoRules();
                }
                return _instance;
            }
        }

        public LorveRelDataContext m_DataContext
        {
            get
            {
                return LorveRelDataContext.Instance;
            }
        }

        private PhotoRules()
        {
        }

        /// <summary>
        /// The URL is a site-rooted path with the activity id and a size folder ("s" here, "back"
        /// and "m" below). For example, activity 5 and "a.jpg" give
        /// "/upload/ActivityPhoto/5/s/a.jpg".
        /// </summary>
        public string GetActivitySmallPhotoUrl(int activityId, string filename)
        {
            return "/upload/ActivityPhoto/" + activityId + "/s/" + filename;
        }

        public string GetActivityBackPhotoUrl(int activityId, string filename)
        {
            return "/upload/ActivityPhoto/" + activityId + "/back/" + filename;
        }

        public string GetActivityMiddlePhotoUrl(int activityId, string filename)
        {
            return "/upload/ActivityPhoto/" + activityId + "/m/" + filename;
        }

        /// <summary>
        /// 获取指定活动图片集前10张图片
        /// </summary>
        public IEnumerable<Photo> GetActivityPhotosFor10(int activityId)
        {
            // Returns the ten highest PhotoIds for the activity, or fewer if the activity has
            // fewer photos.
            return m_DataContext.Photos.Where(pho => pho.ActivityId == activityId).OrderByDescending(pho => pho.PhotoId).Take(10);
        }

        /// <summary>
        /// 返回活动图片集，beginId为起始图片Id，pageSize为要取图片的数量
        /// </summary>
        public IEnumerable<Photo> GetActivityPhotos(int activityId, int beginId, int pageSize)
        {
            // beginId is used as a row offset, not compared with PhotoId. For example, beginId 20
            // and pageSize 10 return the 21st to 30th photos in descending-id order.
            return m_DataContext.Photos.Where(pho => pho.ActivityId == activityId).OrderByDescending(
                 pho => pho.PhotoId).Skip(beginId).Take(pageSize);
        }

        /// <summary>
        /// 删除活动图片
        /// </summary>
        public void DeleteActivityPhoto(int activityId, int photoId)
        {
            var photo = m_DataContext.Photos.Where(pho => pho.PhotoId == photoId && pho.ActivityId == activityId);
            // If no photo matches both ids, nothing is deleted and nothing is submitted.
            if (photo.Count() > 0)
            {
                var target = photo.SingleOrDefault();
                m_DataContext.Photos.DeleteOnSubmit(target);
                m_DataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// 获取活动图片数量
        /// </summary>
        public int GetActivityPhotosCount(int activityId)
        {
            var photos = m_DataContext.Photos.Where(pho => pho.ActivityId == activityId).OrderByDescending(
                 pho => pho.PhotoId);
            return photos.Count();
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        public void InsertActivityPhoto(int activityId, string fileName, string description, string userId)
        {
            Photo photo = new Photo
            {
                ActivityId = activityId,
                FileName = fileName,
                Description = description,
                UserId = userId,
                UploadDateTime = DateTime.Now
            };
            m_DataContext.Photos.InsertOnSubmit(photo);
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 获取活动最新图片的ID
        /// </summary>
        public int GetActivityLastestPhotoId(int activityId)
        {
            var photos = m_DataContext.Photos.Where(pho => pho.ActivityId == activityId).OrderByDescending(
                 pho => pho.PhotoId);
            // An activity with no photos gives 0. Otherwise the first row under the descending
            // sort is the highest PhotoId.
            if (photos.Count() == 0)
            {
                return 0;
            }
            return photos.First().PhotoId;
        }

        /// <summary>
        /// 根据图片ID取图片信息
        /// </summary>
        public Photo GetPhotoInfoById(int imageid)
        {
            var photo = m_DataContext.Photos.Where(pho => pho.PhotoId == imageid);
            // Returns null when no photo has this id.
            if (photo.Count() > 0)
            {
                return photo.SingleOrDefault();
            }
            else
            {
                return null;
            }
        }

        public void UpdatePhotoDescription(int imageid, string description)
        {
            var photo = m_DataContext.Photos.Where(pho => pho.PhotoId == imageid);
            // The id must exist. SingleOrDefault gives null on no match, and the next line writes
            // through the result.
            var p = photo.SingleOrDefault();
            p.Description = description;
            m_DataContext.SubmitChanges();
        }

        /// <summary>
        /// 取活动图片index页的一组图片信息
        /// </summary>
        public DataTable GetPhotosIndex(int activityId, int photoId)
        {
            // Returns one row: the photo's 1-based position, the total count, the previous and
            // next ids, and the description. Neighbours wrap around, so the first and last photos
            // link to each other.
            IEnumerable<Photo> photos = m_DataContext.Photos.Where(pho => pho.ActivityId == activityId).OrderByDescending(pho => pho.PhotoId);
            DataTable dt = new DataTable();
            DataColumn dc1 = new DataColumn("CurIndex",Type.GetType("System.Int32"));
            DataColumn dc2 = new DataColumn("Count", Type.GetType("System.Int32"));
            DataColumn dc3 = new DataColumn("PrePhotoId", Type.GetType("System.Int32"));
            DataColumn dc4 = new DataColumn("NextPhotoId", Type.GetType("System.Int32"));
            DataColumn dc5 = new DataColumn("Description", Type.GetType("System.String"));
            dt.Columns.Add(dc1);
            dt.Columns.Add(dc2);
            dt.Columns.Add(dc3);
            dt.Columns.Add(dc4);
            dt.Columns.Add(dc5);
            DataRow dr = dt.NewRow();
            // If the loop does not find photoId, index ends at the count plus one, which skips the
            // neighbour branch below.
            int index = 1;
            Photo targetphoto=new Photo();
            foreach (var p in photos)
            {
                if (p.PhotoId == photoId) //等于当前图片ID时，就将index设为当前index
                { 
                    dr["CurIndex"] = index;
                    targetphoto = p;
                    break;
                }
                index++;
            }
            // A single photo has no neighbours, so both ids are 0. With no photos, or a photoId
            // that is not among them, both stay unset.
            if (photos.Count() == 1)
            {
                dr["PrePhotoId"] = 0;
                dr["NextPhotoId"] = 0;
            }
            else if (photos.Count() > 1 && index <= photos.Count())
            {
                // For ids ordered 9, 7, 4, photo 9 has index 1. Its previous is the last photo, 4,
                // and its next is element 1, which is 7.
                if (index == 1)
                {
                    dr["PrePhotoId"] = photos.LastOrDefault().PhotoId;
                    dr["NextPhotoId"] = photos.ToArray().ElementAt(index).PhotoId;
                }
                else if (index == photos.Count())
                {
                    // Photo 4 has index 3, which equals the count. Its previous is element 1,
                    // which is 7, and its next wraps to the first photo, 9.
                    dr["PrePhotoId"] = photos.ToArray().ElementAt(index-2).PhotoId;
                    dr["NextPhotoId"] = photos.FirstOrDefault().PhotoId;
                }
                else
                {
                    // Photo 7 has index 2. ElementAt(index - 2) gives 9 and ElementAt(index) gives
                    // 4, because index is 1-based and the array is 0-based.
                    dr["PrePhotoId"] = photos.ToArray().ElementAt(index - 2).PhotoId;
                    dr["NextPhotoId"] = photos.ToArray().ElementAt(index).PhotoId;
                }
            }
            // Count is filled even when photoId was not found. In that case CurIndex and the
            // neighbour ids stay unset.
            dr["Count"] = photos.Count();
            // If photoId was not found, the description comes from the blank Photo created before
            // the loop.
            dr["Description"] = targetphoto.Description;
            dt.Rows.Add(dr);

            return dt;
        }
    }
}
