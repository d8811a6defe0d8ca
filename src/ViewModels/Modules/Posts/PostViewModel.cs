/*
 * Shows one post fetched by Id and lets the user share it. The passed post's title shows first,
 * and the loaded post replaces it once the fetch returns.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.Posts;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Posts
{
    public class PostViewModel : ViewModelBase<Post>, IThemedViewModel
    {
        private Post _post;

        public ICommand ShareCommand => new Command(OnShareCommand);

        /// <summary>
        /// Shares nothing until Post has loaded.
        /// </summary>
        private async void OnShareCommand()
        {
            if (Post == null) return;
            // Title is used for both text and title, Subtitle becomes the subject, and the
            // ExtraLarge image URL is the shared link.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = Post.Title,
                Title = Post.Title,
                Subject = Post.Subtitle,
                Uri = Post.Image.ExtraLarge
            });
        }

        public Post Post
        {
            get => _post;
            set => SetProperty(ref _post, value);
        }

        public override async Task InitializeAsync(Post post)
        {
            IsBusy = true;
            Title = post.Title;
            try
            {
                // If the fetch throws, Post and the interim Title stay as they were and the
                // exception leaves the method after IsBusy is cleared.
                Post = await ApiClient.Modules.Posts.GetPostAsync(Variables.SelectedStore, post.Id);
                Title = Post.Title;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public PostViewModel()
        {
        }
    }
}
