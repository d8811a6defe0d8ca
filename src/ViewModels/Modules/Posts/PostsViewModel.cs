/*
 * Lists the selected store's posts and opens PostViewModel for a tapped one. InitializeAsync loads
 * the theme, description and posts in a single call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Modules.Posts;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Posts
{
    public class PostsViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;

        private List<Post> _posts;

        public ICommand TapPostCommand => new Command(OnTapPostCommand);

        private async void OnTapPostCommand(object obj)
        {
            // The tapped Post becomes the detail page's parameter; that page reads its Id to fetch
            // the full post and its Title for the interim header.
            var post = (Post)obj;
            try
            {
                await NavigationService.NavigateToAsync<PostViewModel, Post>(post, AppModule);
            }
            catch (Exception e)
            {
                // Navigation errors are only written to the console.
                Console.Write(e);
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public List<Post> Posts
        {
            get => _posts;
            set => SetProperty(ref _posts, value);
        }

        /// <summary>
        /// Sets busy for the whole load, failed or not.
        /// </summary>
        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                // If this call throws, the exception still leaves the method after the finally
                // block, and Description and Posts keep their previous values.
                var content = await ApiClient.Modules.Posts.GetPostsAsync(Variables.SelectedStore);
                SetTheme(content.Theme);
                this.Description = content.Description;
                this.Posts = content.Items;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public PostsViewModel()
        {
        }
    }
}
