/*
 * Response classes that bind each consumer endpoint's reply to a list of models and tidy that list
 * in place through RepairData overrides. Most overrides walk Content and turn stored ids into URLs
 * with ServiceManager.GetImageUrl, convert server dates with ToLocalTime, or set flags that tell
 * quote requests apart from quotes. Classes with a second generic argument instead take one value
 * from the first item of Content and store it in Data. Classes with empty bodies keep whatever
 * BaseResponse does.
 */
using Dorveza.Core.Services.RF;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Services.DTOs;
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Every agent returned here is marked as linked to the current customer. AvatarUrl is rebuilt
    /// even when AvatarId is null or empty, so it then holds whatever GetImageUrl returns for that
    /// id.
    /// </summary>
    public class GetAgentByUserResponse : BaseResponse<List<Agent>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var agent in Content)
                {
                    agent.AvatarUrl = ServiceManager.GetImageUrl(agent.AvatarId, true);
                    // The flag is set without any condition; SearchAgentsResponse and
                    // GetAgentProfileResponse build the same avatar URL but leave this flag
                    // untouched.
                    agent.IsLinkedToCurrentCustomer = true;
                }
            }
        }

    }

    public class GetAgentQuotesResponse : BaseResponse<List<Quote>>
    {
        public override void RepairData()
        {
            base.RepairData();
            // The loop reads Content directly after base.RepairData, so it expects a non-null list
            // at this point.
            foreach (var item in Content)
            {
                // The term is added as whole calendar years. For example, a 2-year term from 1 Jan 2020
                // gives 1 Jan 2022, whatever leap years it spans.
                item.ExpiryDate = item.EffectiveDateUTC.AddYears(item.PolicyTerm);
                // Quotes from this response are marked as real quotes; GetQuoteRequestListResponse
                // sets the same flag to true for quote requests.
                item.IsQuoteRequest = false;
            }
        }
    }
    public class GetAgentPoliciesResponse : BaseResponse<List<Policy>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var policy in Content)
                {
                    // ToLocalTime treats Unspecified values as UTC and leaves values already of
                    // Local kind unchanged. For example, 08:00 UTC becomes 16:00 on a device at
                    // UTC+8.
                    policy.StartDate = policy.StartDate.ToLocalTime();
                    policy.ExpiryDate = policy.ExpiryDate.ToLocalTime();
                }
            }
        }
    }
    public class GetPolicyResponse : BaseResponse<List<Policy>>
    {
        public override void RepairData()
        {
            base.RepairData();

            foreach (var item in Content)
            {

                // The URL is built when either the avatar id or the agent URL is present. If only
                // UrlAgent is set, GetImageUrl receives the null or empty AgentAvatarId.
                if (!string.IsNullOrEmpty(item.AgentAvatarId) || !string.IsNullOrEmpty(item.UrlAgent))
                {
                    item.AgentAvatarUrl = ServiceManager.GetImageUrl(item.AgentAvatarId, true);
                }

                if (item.Documents != null)
                {
                    foreach (var doc in item.Documents)
                    {
                        // Document timestamps are shifted to local time. FileUrl is filled only
                        // for a non-empty FileId; otherwise it keeps its deserialized value.
                        doc.CreatedAtUTC = doc.CreatedAtUTC.ToLocalTime();
                        if (!String.IsNullOrEmpty(doc.FileId))
                        {
                            doc.FileUrl = ServiceManager.GetImageUrl(doc.FileId, true);
                        }
                    }
                }
            }
        }
    }

    public class GetQuoteResponse : BaseResponse<List<Quote>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var quote in Content)
                {
                    // Only null is checked here, so an empty AgentAvatarId still gets a URL. The
                    // product icon URL is built from ProductId, while GetMyQuotesResponse builds
                    // it from ProductIconId.
                    if (quote.AgentAvatarId != null)
                    {
                        quote.AgentAvatarUrl = ServiceManager.GetImageUrl(quote.AgentAvatarId, true);
                    }
                    if (!string.IsNullOrEmpty(quote.ProductId))
                    {
                        quote.ProductIconURL = ServiceManager.GetImageUrl(quote.ProductId, true);
                    }
                    if (quote.Documents != null)
                    {
                        foreach (var doc in quote.Documents)
                        {
                            doc.CreatedAtUTC = doc.CreatedAtUTC.ToLocalTime();
                            if (!String.IsNullOrEmpty(doc.FileId))
                            {
                                doc.FileUrl = ServiceManager.GetImageUrl(doc.FileId, true);
                            }
                        }
                    }
                }
            }
        }
    }
    public class GetAgentProfileResponse : BaseResponse<List<Agent>>
    {
        public override void RepairData()
        {
            // An empty list skips the loop, as does a null one.
            if (Content != null && Content.Count > 0)
            {
                foreach (var agent in Content)
                {
                    agent.AvatarUrl = ServiceManager.GetImageUrl(agent.AvatarId, true);
                }
            }
        }
    }

    public class GetMyPoliciesResponse : BaseResponse<List<Policy>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var policy in Content)
                {
                    // The icon URL is built even when ProductIconId is null or empty.
                    policy.ProductIconURL = ServiceManager.GetImageUrl(policy.ProductIconId, true);
                }
            }
        }
    }

    public class GetProfileResponse : BaseResponse<List<User>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var user in Content)
                {
                   // Avatar receives a URL, not the id it came from.
                   user.Avatar = ServiceManager.GetImageUrl(user.AvatarId, true);
                    // When the email is missing, the username stands in for it. For example, Email
                    // null with Username "jdoe" gives Email "jdoe".
                    if (string.IsNullOrEmpty(user.Email))
                    {
                        user.Email = user.Username;
                    }
                }
            }
        }
    }

    /// <summary>
    /// No RepairData override, so vehicles are used exactly as BaseResponse leaves them.
    /// </summary>
    public class GetVehicleListResponse : BaseResponse<List<Vehicle>>
    {
      
    }

    public class GetMyQuotesResponse : BaseResponse<List<Quote>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var quote in Content)
                {
                    // Both URLs are built without checking their ids. The request flag is false
                    // here and true in GetQuoteRequestListResponse, although both responses use
                    // the same Quote model.
                    quote.AgentAvatarUrl = ServiceManager.GetImageUrl(quote.AgentAvatarId, true);
                    quote.IsQuoteRequest = false;
                    quote.ProductIconURL = ServiceManager.GetImageUrl(quote.ProductIconId, true);
                }
            }
        }
    }

    /// <summary>
    /// The second generic argument is the type of Data. Only the first item's Data is kept, so any
    /// further items are ignored. A null or empty Content leaves Data unchanged. Several classes
    /// below repeat this same pattern.
    /// </summary>
    public class AddVehicleResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    public class GetPropertyListResponse : BaseResponse<List<Property>>
    {
    }

    public class GetDependantListResponse : BaseResponse<List<Dependant>> 
    { 
    }

    public class GetProductsResponse :BaseResponse<List<ProductCategory>>
    {
        public override void RepairData()
        {
            base.RepairData();
            // Content is read without a null check after base.RepairData.
            foreach (var item in Content)
            {
                item.IconURL = ServiceManager.GetImageUrl(item.IconId, true);
            }
        }
    }
    public class SearchAgentsResponse : BaseResponse<List<Agent>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var agent in Content)
                {
                    agent.AvatarUrl = ServiceManager.GetImageUrl(agent.AvatarId, true);
                }
            }
        }
    }

    /// <summary>
    /// Same first-item unwrap as AddVehicleResponse.
    /// </summary>
    public class AddDependantResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    /// <summary>
    /// Same first-item unwrap as AddVehicleResponse.
    /// </summary>
    public class CreatePropertyResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    /// <summary>
    /// Same first-item unwrap as AddVehicleResponse.
    /// </summary>
    public class UpdateProfileResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    public class AddAgentRelationshipResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    public class UpdateVehicleResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    public class UpdatePropertyResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    /// <summary>
    /// No override, so generated QA items are used as deserialized.
    /// </summary>
    public class GenerateQAsResponse : BaseResponse<List<QA>>
    { }

    public class UpdateDependantResponse: BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    /// <summary>
    /// Carries no typed payload; only the BaseResponse members apply.
    /// </summary>
    public class DeleteDependantResponse : BaseResponse
    {

    }

    public class DeletePropertyResponse : BaseResponse
    {

    }

    public class DeleteVehicleResponse : BaseResponse
    {

    }

    public class ChangePasswordResponse: BaseResponse
    {
        
    }

    public class EditAvatarProfileResponse : BaseResponse
    {

    }

    public class GetDashboardBeneficiariesResponse : BaseResponse<List<DashboardBeneficiary>>
    {
    }

    public class GetDashboardPorfolioResponse : BaseResponse<List<DashboardPorfolio>>
    {
    }


    public class FacebookLoginResponse : BaseResponse<List<FacebookLoginDTO>, User>
    {
        public override void RepairData()
        {
            // Content[0] and its Data are read without checks, so this needs at least one item
            // whose Data is set.
            var content = Content[0];
            // The new User holds only the access token and token type; every other User property
            // keeps its default.
            Data = new User
            {
                AccessToken = content.Data.AccessToken,
                TokenType = content.Data.TokenType
            };
        }
    }

    public class ForgotPasswordResponse : BaseResponse<List<CustomerItemDTO>, String>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                // Here Data comes from RedirectLink, not from the item's Data field as in the
                // other CustomerItemDTO responses.
                Data = Content[0].RedirectLink;
            }
        }
    }

    public class AddCommentResponse : BaseResponse<List<CustomerItemDTO>, string>
    {
        public override void RepairData()
        {
            if (Content != null && Content.Count > 0)
            {
                Data = Content[0].Data;
            }
        }
    }

    public class GetCommentListResponse : BaseResponse<List<Comment>>
    {
        public override void RepairData()
        {
            base.RepairData();
            foreach (var comment in Content)
            {
                // IsFile depends only on AttachmentId being non-null, so an empty string still
                // counts as a file.
                comment.IsFile = (comment.AttachmentId != null);
                if (comment.IsFile)
                {
                    comment.AttachmentUrl = ServiceManager.GetImageUrl(comment.AttachmentId, true);
                }
                // Turns the two-character sequence backslash-n into a real line break; "a\\nb"
                // becomes two lines. A null Content stays null because of the ?. operator.
                comment.Content = comment.Content?.Replace("\\n", "\n");
            }
        }
    }

    public class GetQuoteRequestListResponse :BaseResponse<List<Quote>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var quote in Content)
                {
                    quote.AgentAvatarUrl = ServiceManager.GetImageUrl(quote.AgentAvatarId, true);
                    quote.IsQuoteRequest = true;
                   quote.ProductIconURL = ServiceManager.GetImageUrl(quote.ProductIconId, true);
                }
            }
        }
    }

    public class GetChatMessagesByAgentResponse : BaseResponse<List<ChatMessage>>
    {
        public override void RepairData()
        {
            base.RepairData();
            // Content is read without a null check after base.RepairData.
            foreach (var message in Content)
            {
                // Both the IsFile flag and a non-empty FileId are needed before a FileUrl is
                // built.
                if (message.IsFile && !String.IsNullOrEmpty(message.FileId))
                {
                    message.FileUrl = ServiceManager.GetImageUrl(message.FileId, true);
                }
                message.Content = message.Content?.Replace("\\n", "\n");
            }
        }
    }

    public class GetAgentClaimsResponse : BaseResponse<List<Claim>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var claim in Content)
                {
                    // Both claim dates are converted, whether or not the claim has been completed.
                    claim.SubmittedDate = claim.SubmittedDate.ToLocalTime();
                    claim.CompletedDate = claim.CompletedDate.ToLocalTime();
                }
            }
        }

    }
    public class GetClaimResponse : BaseResponse<List<Claim>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var claim in Content)
                {
                    // The avatar URL is built only for a non-null AgentAvatarId; an empty string
                    // still passes this check.
                    if (claim.AgentAvatarId != null)
                    {
                        claim.AgentAvatarUrl = ServiceManager.GetImageUrl(claim.AgentAvatarId, true);
                    }
                    claim.SubmittedDate = claim.SubmittedDate.ToLocalTime();
                    claim.CompletedDate = claim.CompletedDate.ToLocalTime();
                    if (claim.ImageIds != null)
                    {
                        // ImageUrls is replaced by a new list with one URL per id, in the same
                        // order as the ids. When ImageIds is null, ImageUrls keeps its
                        // deserialized value.
                        claim.ImageUrls = new List<string>();
                        foreach (var id in claim.ImageIds)
                        {
                            claim.ImageUrls.Add(ServiceManager.GetImageUrl(id, true));
                        }
                    }
                }
            }
        }
    }

    public class GetMyClaimsResponse : BaseResponse<List<Claim>>
    {
        public override void RepairData()
        {
            if (Content != null)
            {
                foreach (var claim in Content)
                {
                    claim.SubmittedDate = claim.SubmittedDate.ToLocalTime();
                    claim.CompletedDate = claim.CompletedDate.ToLocalTime();
                }
            }
        }
    }
}
