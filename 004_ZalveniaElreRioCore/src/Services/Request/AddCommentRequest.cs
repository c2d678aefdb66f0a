/*
 * Builds a comment on a post, sent as form data: PostType and PostId pick the post, Content
 * carries the text, and one image goes under the file field.
 */
using System;
using System.Collections.Generic;
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class AddCommentRequest : BaseRequest
    {
        [RequestParam(PropertyName = "PostType")]
        public PostType PostType { get; set; }
        [RequestParam(PropertyName = "PostId")]
        public string PostId { get; set; }
        
        [RequestParam(Type = RequestParamType.File, PropertyName = "file", ContentType = "image/png")]
        public List<byte[]> DataFiles { get; set; }
        
        [RequestParam(PropertyName = "Content")]
        public string Content { get; set; }


        public override RequestBodyType BodyType => RequestBodyType.FormData;

        /// <summary>
        /// set comment
        /// </summary>
        /// <param name="comment"></param>
        public void SetComment(Comment comment) {
            PostType = comment.PostType;
            PostId = comment.PostId;
            Content = comment.Content;
            DataFiles = new List<byte[]>() { comment.ImageData };
        }
    }
}
